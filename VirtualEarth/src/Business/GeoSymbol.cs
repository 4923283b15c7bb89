using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Maps.MapControl;
using System.Windows.Controls;
using VirtualEarth.Business;
using MapEntities;
using System.Windows.Media.Effects;
using System.Windows.Input;

namespace VirtualEarth.Business
{
    public class GeoSymbol : GeoItem
    {
        public GeoSymbol(Map map, MapEntities.Symbol symbol) : base(map, (MapEntities.LayerItem)symbol) { }

        public new MapEntities.Symbol Item
        {
            get
            {
                return (MapEntities.Symbol)base.Item;
            }
        }
              
        
        private Image GetImage()
        {
            
            System.Uri xuri = new System.Uri("Resources/" + Item.SymbolTypeName.ToString() + ".png", System.UriKind.Relative);

            BitmapImage source = new BitmapImage(xuri);

            Image img = new Image();
            img.Source = source;
            img.Width = 32;
            img.Height = 32;
            Canvas.SetZIndex(img, 1);

            img.MouseEnter += new MouseEventHandler(xsymbol_MouseEnter);
            img.MouseLeave += new MouseEventHandler(xsymbol_MouseLeave);
            img.MouseLeftButtonUp += new MouseButtonEventHandler(xsymbol_MouseLeftButtonUp);
            img.SetValue(FrameworkElement.DataContextProperty, this);

            img.SetValue(MapLayer.PositionProperty, new Location(Item.Location.Lat, Item.Location.Long));
            img.SetValue(MapLayer.PositionOriginProperty, PositionOrigin.Center);

            if (!string.IsNullOrEmpty(Item.Tooltip))
                ToolTipService.SetToolTip(img, Item.Tooltip);

            return img;
        }

        void xsymbol_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image xs=(Image)e.OriginalSource;

            GeoSymbol symbol = (GeoSymbol)xs.GetValue(Image.DataContextProperty);
            DoBehaviour(symbol.Item.Behaviour.LeftMouseClick);
        }

        public override void Visualize()
        {
            if (Item.Visible && Item.SymbolTypeName !=SymbolType.None)
                AddToBaseControl(GetImage());
        }
      
        void xsymbol_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image xsymbol = (Image)sender;
            Canvas.SetZIndex(xsymbol, Canvas.GetZIndex(xsymbol) - 2);
            xsymbol.RenderTransform = null;
        }

        void xsymbol_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image xsymbol = (Image)sender;
            
            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = 2;
            transform.ScaleY = 2;
            transform.CenterX = xsymbol.Height / 2;
            transform.CenterY = xsymbol.Height / 2;

            Canvas.SetZIndex(xsymbol, Canvas.GetZIndex(xsymbol) + 2);
            xsymbol.RenderTransform = transform;

            
        }

    }
}
