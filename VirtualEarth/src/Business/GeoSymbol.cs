/*
 * Draws a point map item as a 32x32 icon loaded from Resources/<symbol type>.png and centred on
 * the item's location. The icon doubles in size and rises two Z-index steps while hovered. A left
 * click runs the item's click behaviour from the base class, using the GeoSymbol stored as the
 * image's DataContext.
 */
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
        public GeoSymbol(Map map, MapEntities.Symbol symbol) : base(map, symbol) { }

        public new MapEntities.Symbol Item
        {
            get
            {
                return (MapEntities.Symbol)base.Item;
            }
        }
              
        
        private Image GetImage()
        {
            
            // The PNG name is the name of the enum value, so each SymbolType other than None
            // expects a matching file under Resources.
            System.Uri uri = new System.Uri("Resources/" + Item.SymbolTypeName.ToString() + ".png", System.UriKind.Relative);

            BitmapImage source = new BitmapImage(uri);

            Image img = new Image();
            img.Source = source;
            img.Width = 32;
            img.Height = 32;
            // Z-index 1 keeps icons below text labels, which use 2. Hovering raises an icon to 3,
            // so it then sits above them.
            Canvas.SetZIndex(img, 1);

            img.MouseEnter += new MouseEventHandler(img_MouseEnter);
            img.MouseLeave += new MouseEventHandler(img_MouseLeave);
            img.MouseLeftButtonUp += new MouseButtonEventHandler(img_MouseLeftButtonUp);
            img.SetValue(FrameworkElement.DataContextProperty, this);

            img.SetValue(MapLayer.PositionProperty, new Location(Item.Location.Lat, Item.Location.Long));
            img.SetValue(MapLayer.PositionOriginProperty, PositionOrigin.Center);

            if (!string.IsNullOrEmpty(Item.Tooltip))
                ToolTipService.SetToolTip(img, Item.Tooltip);

            return img;
        }

        void img_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image img=(Image)e.OriginalSource;

            GeoSymbol symbol = (GeoSymbol)img.GetValue(Image.DataContextProperty);
            DoBehaviour(symbol.Item.Behaviour.LeftMouseClick);
        }

        public override void Visualize()
        {
            // Items that are hidden or whose type is None produce no element.
            if (Item.Visible && Item.SymbolTypeName !=SymbolType.None)
                AddToBaseControl(GetImage());
        }
      
        /// <summary>
        /// Undoes img_MouseEnter by lowering the Z-index by the same two steps and removing the
        /// scale.
        /// </summary>
        void img_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image img = (Image)sender;
            Canvas.SetZIndex(img, Canvas.GetZIndex(img) - 2);
            img.RenderTransform = null;
        }

        void img_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image img = (Image)sender;
            
            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = 2;
            transform.ScaleY = 2;
            // The icon is 32 high, so the scale is centred at (16,16), the middle of the icon.
            transform.CenterX = img.Height / 2;
            transform.CenterY = img.Height / 2;

            Canvas.SetZIndex(img, Canvas.GetZIndex(img) + 2);
            img.RenderTransform = transform;

            
        }

    }
}
