using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using VirtualEarth.Business;
using System.Windows.Browser;
using Microsoft.Maps.MapControl;

namespace VirtualEarth.Business
{
    public abstract class GeoItem
    {

        protected Microsoft.Maps.MapControl.Map map;

        public abstract void Visualize();

        private MapEntities.LayerItem _item;
        public MapEntities.LayerItem Item
        {
            get { return _item; }
            private set { _item = value; }
        }

        public GeoLayer Layer { get; internal set; }

        protected UIElement BaseElement
        {
            get
            {
                if (Layer == null)
                    return map;
                else
                    return Layer;
            }
        }

        protected void AddToBaseControl(UIElement element)
        {
            if (Layer == null)
                map.Children.Add(element);
            else
                Layer.Children.Add(element);
        }

        protected Border GetTextBlock(string text, double Longitude, double Latitude)
        {
            TextBlock tb = new TextBlock();

            tb.Text = text;
            tb.TextAlignment = TextAlignment.Center;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Foreground = new SolidColorBrush(Colors.White);
            
            DropShadowEffect _dropShadowEffect = new DropShadowEffect();
            _dropShadowEffect.Color = Colors.Black;
            _dropShadowEffect.BlurRadius = 200;
            _dropShadowEffect.ShadowDepth = 2;
            tb.Effect = _dropShadowEffect;

            tb.FontSize = 12;
            tb.FontWeight = FontWeights.Normal;
            tb.FontFamily = new FontFamily("Tahoma");
            tb.FontStyle = FontStyles.Normal;

            Border xb = new Border();

            xb.Background = new SolidColorBrush(Colors.Black);
            xb.Opacity = 0.6;
            xb.BorderBrush = new SolidColorBrush(Colors.Red);
            xb.BorderThickness = new Thickness(1);
            xb.CornerRadius = new CornerRadius(4);

            xb.MouseEnter += new MouseEventHandler(xb_MouseEnter);
            xb.MouseLeave += new MouseEventHandler(xb_MouseLeave);

            xb.Child = tb;

            xb.SetValue(MapLayer.PositionProperty, new Location(Latitude, Longitude));
            xb.SetValue(MapLayer.PositionOriginProperty, PositionOrigin.Center);
            Canvas.SetZIndex(xb, 2);

            return xb;
        }

        void xb_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border xb = (Border)sender;
            Canvas.SetZIndex(xb, Canvas.GetZIndex(xb) - 1);
            xb.RenderTransform = null;
        }

        void xb_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border xb = (Border)sender;
            Canvas.SetZIndex(xb, Canvas.GetZIndex(xb) + 1);

            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = 2;
            transform.ScaleY = 2;
            transform.CenterX = xb.Height / 2;
            transform.CenterY = xb.Height / 2;

            xb.RenderTransform = transform;
        }

        protected GeoItem(Microsoft.Maps.MapControl.Map map, MapEntities.LayerItem item)
        {
            this.map = map;
            this.Item = item;
        }

        protected virtual void DoBehaviour(MapEntities.ClickBehaviour behaviour)
        {
            if (!string.IsNullOrEmpty(behaviour.RedirectAddress))
            {
                if (behaviour.RedirectAddress.StartsWith("javascript"))
                    HtmlPage.Window.Eval(behaviour.RedirectAddress);
                else
                    HtmlPage.Window.Navigate(new System.Uri(behaviour.RedirectAddress), "_blank");
            }

            if (behaviour.ZoomToLevel.HasValue && behaviour.ZoomToLevel.Value != 0)
            {
                this.map.ZoomLevel = behaviour.ZoomToLevel.Value;
            }
        }

        protected virtual void DoMouseLeave(MapEntities.LayerItemBehaviour behavior)
        {

        }

        protected virtual void DoMouseEnter(MapEntities.LayerItemBehaviour behavior)
        {

        }
  
        public double GetOpacity(MapEntities.TransparencyLevel level)
        {
            return 1d - (Convert.ToDouble((int)level) * 0.25);
        }

        public Color HexToColor(string hexValue)
        {
            try
            {
                hexValue = hexValue.Replace("#", "");
                byte start = 0;
                byte alpha = Convert.ToByte("ff", 16);
                if (hexValue.Length == 8)
                {
                    alpha = Convert.ToByte(hexValue.Substring(start, 2), 16);
                    start = 2;
                }

                byte red = Convert.ToByte(hexValue.Substring(start, 2), 16);
                start += 2;
                byte green = Convert.ToByte(hexValue.Substring(start, 2), 16);
                start += 2;
                byte blue = Convert.ToByte(hexValue.Substring(start, 2), 16);

                Color result = Color.FromArgb(alpha, red, green, blue);

                return result;
            }
            catch
            {
                return Color.FromArgb(255, 251, 237, 187);
            }
        }
    }
}
