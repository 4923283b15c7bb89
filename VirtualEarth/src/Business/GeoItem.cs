/*
 * Base for map items that draw themselves. A subclass is built with the map control and its
 * LayerItem data, gets Layer assigned by its owner, and then Visualize adds its elements through
 * AddToBaseControl, either to that layer or, when none is set, directly to the map. Shared helpers
 * build a text label that enlarges on hover, run a click behaviour (navigate, run script, zoom),
 * turn a transparency level into an opacity and parse hex color strings. The mouse enter and leave
 * hooks are virtual and empty here, so subclasses can react to hover.
 */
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

        /// <summary>
        /// Map control the item was created for; elements go here when no layer is set, and
        /// DoBehaviour changes its zoom.
        /// </summary>
        protected Microsoft.Maps.MapControl.Map map;

        public abstract void Visualize();

        private MapEntities.LayerItem _item;
        public MapEntities.LayerItem Item
        {
            get { return _item; }
            private set { _item = value; }
        }

        /// <summary>
        /// Null means elements go straight onto the map. It has to be assigned before Visualize,
        /// because AddToBaseControl reads it at the moment elements are added.
        /// </summary>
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

        /// <summary>
        /// Builds a white 12pt label in a semi-transparent black box with a red edge, centred on
        /// the given coordinate at Z-index 2. Note the arguments are longitude then latitude, while
        /// Location takes latitude first.
        /// </summary>
        protected Border GetTextBlock(string text, double Longitude, double Latitude)
        {
            TextBlock tb = new TextBlock();

            tb.Text = text;
            tb.TextAlignment = TextAlignment.Center;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Foreground = new SolidColorBrush(Colors.White);
            
            DropShadowEffect dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.Color = Colors.Black;
            dropShadowEffect.BlurRadius = 200;
            dropShadowEffect.ShadowDepth = 2;
            tb.Effect = dropShadowEffect;

            tb.FontSize = 12;
            tb.FontWeight = FontWeights.Normal;
            tb.FontFamily = new FontFamily("Tahoma");
            tb.FontStyle = FontStyles.Normal;

            Border border = new Border();

            border.Background = new SolidColorBrush(Colors.Black);
            border.Opacity = 0.6;
            border.BorderBrush = new SolidColorBrush(Colors.Red);
            border.BorderThickness = new Thickness(1);
            border.CornerRadius = new CornerRadius(4);

            border.MouseEnter += new MouseEventHandler(border_MouseEnter);
            border.MouseLeave += new MouseEventHandler(border_MouseLeave);

            border.Child = tb;

            border.SetValue(MapLayer.PositionProperty, new Location(Latitude, Longitude));
            border.SetValue(MapLayer.PositionOriginProperty, PositionOrigin.Center);
            Canvas.SetZIndex(border, 2);

            return border;
        }

        /// <summary>
        /// Reverses border_MouseEnter: the Z-index drops by one and the scale is removed, so a
        /// label goes from 3 back to 2.
        /// </summary>
        void border_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border border = (Border)sender;
            Canvas.SetZIndex(border, Canvas.GetZIndex(border) - 1);
            border.RenderTransform = null;
        }

        /// <summary>
        /// Doubles the label's size and lifts it one Z-index step above the other labels while the
        /// pointer is over it.
        /// </summary>
        void border_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Border border = (Border)sender;
            Canvas.SetZIndex(border, Canvas.GetZIndex(border) + 1);

            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = 2;
            transform.ScaleY = 2;
            transform.CenterX = border.Height / 2;
            transform.CenterY = border.Height / 2;

            border.RenderTransform = transform;
        }

        protected GeoItem(Microsoft.Maps.MapControl.Map map, MapEntities.LayerItem item)
        {
            this.map = map;
            this.Item = item;
        }

        /// <summary>
        /// An address starting with "javascript" is evaluated in the host page. Any other address
        /// is parsed as a URI and opened in a new window. A ZoomToLevel of 0 is treated as unset,
        /// the same as null.
        /// </summary>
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
  
        /// <summary>
        /// Each step of the level removes a quarter of the opacity: a numeric value of 0 gives 1.0,
        /// 1 gives 0.75, 2 gives 0.5 and 4 gives 0.
        /// </summary>
        public double GetOpacity(MapEntities.TransparencyLevel level)
        {
            return 1d - ((int)level * 0.25);
        }

        /// <summary>
        /// Accepts RRGGBB or AARRGGBB, with or without '#', and six digits get full alpha. For
        /// example, "#80FF0000" yields alpha 128, red 255, green 0 and blue 0. Any failure, such as
        /// a null, too short or non-hex string, returns the fallback color 255,251,237,187 instead
        /// of throwing.
        /// </summary>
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

                return Color.FromArgb(alpha, red, green, blue);
            }
            catch
            {
                return Color.FromArgb(255, 251, 237, 187);
            }
        }
    }
}
