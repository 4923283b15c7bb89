/*
 * Draws a polygon-type map item. Visualize turns every segment of the shape into its own
 * MapPolygon, filled from the item's hex background color and transparency, and can place a text
 * label at the average of all points. Each polygon carries this GeoShape as its DataContext, so
 * the mouse handlers recover the shape from the event source and pass its behaviour settings on.
 * The polygons list ties the segments together, so hovering over one changes the opacity of the
 * whole shape.
 */
using System;
using System.Collections.Generic;
using MapEntities;
using Microsoft.Maps.MapControl;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using Microsoft.Maps.MapControl.Core;
using System.Windows.Input;

namespace VirtualEarth.Business
{
    public class GeoShape : GeoItem
    {
        public GeoShape(Map map, MapEntities.Shape shape)
            : base(map, shape)
        {

        }
        /// <summary>
        /// Hides the base Item with the Shape type. The cast holds because the constructor only
        /// accepts a Shape.
        /// </summary>
        public new MapEntities.Shape Item
        {
            get
            {
                return (MapEntities.Shape)base.Item;
            }
        }

        /// <summary>
        /// Looks up a static property of Colors by its exact name through reflection, for example
        /// "Red". An unknown name yields white.
        /// </summary>
        public Color ColorFromString(string colorString)
        {
            Type typeOfColor = typeof(Colors);
            if (typeOfColor.GetProperty(colorString) != null)
            {
                object wantedColor = typeOfColor.InvokeMember(colorString, System.Reflection.BindingFlags.GetProperty, null, null, null);

                if (wantedColor != null)
                {
                    return (Color)wantedColor;
                }
            }

            return Colors.White;
        }

        /// <summary>
        /// Polygons drawn by the last Visualize call. DoMouseEnter and DoMouseLeave walk this list
        /// to change every segment together.
        /// </summary>
        private List<MapPolygon> polygons = new List<MapPolygon>();

        private MapPolygon createPolygon(ShapeSegment segment)
        {
            MapPolygon p = new MapPolygon();
            p.Locations = CreateLocations(segment);
            p.Fill = new SolidColorBrush(HexToColor(Item.BackgroundColor));            
            p.StrokeLineJoin = PenLineJoin.Round;
            p.Opacity = GetOpacity(Item.Transparency);

            p.MouseEnter += new MouseEventHandler(p_MouseEnter);
            p.MouseLeave += new MouseEventHandler(p_MouseLeave);
            p.MouseLeftButtonUp += new MouseButtonEventHandler(p_MouseLeftButtonUp);
            p.SetValue(FrameworkElement.DataContextProperty, this);

            if (!string.IsNullOrEmpty(Item.Tooltip))
                ToolTipService.SetToolTip(p, Item.Tooltip);

            return p;
        }

        /// <summary>
        /// Like the other two handlers, reads the GeoShape back from the DataContext that
        /// createPolygon stored, then runs the left-click behaviour.
        /// </summary>
        void p_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Shapes.Polygon s = (System.Windows.Shapes.Polygon)e.OriginalSource;
            GeoShape geoShape = (GeoShape)s.GetValue(FrameworkElement.DataContextProperty);
            DoBehaviour(geoShape.Item.Behaviour.LeftMouseClick);
        }

        void p_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            MapPolygon s = (MapPolygon)e.OriginalSource;
            GeoShape geoShape = (GeoShape)s.GetValue(FrameworkElement.DataContextProperty);
            DoMouseLeave(geoShape.Item.Behaviour);
        }

        void p_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Shapes.Polygon s = (System.Windows.Shapes.Polygon)e.OriginalSource;
            GeoShape geoShape = (GeoShape)s.GetValue(FrameworkElement.DataContextProperty);
            DoMouseEnter(geoShape.Item.Behaviour);
        }

        /// <summary>
        /// Acts only when the behaviour names a transparency other than None. All segments then
        /// take that level's opacity, and DoMouseLeave restores the item's own Transparency.
        /// </summary>
        protected override void DoMouseEnter(LayerItemBehaviour behavior)
        {
            if (behavior.ItemTransparencyLevel != TransparencyLevel.None)
            {
                foreach (MapPolygon p in polygons)
                {
                    p.Opacity = GetOpacity(behavior.ItemTransparencyLevel);
                }
            }
        }

        protected override void DoMouseLeave(LayerItemBehaviour behavior)
        {
            if (behavior.ItemTransparencyLevel != TransparencyLevel.None)
            {
                foreach (MapPolygon p in polygons)
                {
                    p.Opacity = GetOpacity(Item.Transparency);
                }
            }
        }


        private LocationCollection CreateLocations(MapEntities.ShapeSegment segment)
        {
            LocationCollection locations = new LocationCollection();
            foreach (MapEntities.GeoPoint p in segment.Points)
                locations.Add(new Location(p.Lat, p.Long));

            return locations;
        }

        /// <summary>
        /// Takes a plain average over every point of every segment, not an area centroid. For
        /// example, points (0,0), (0,2) and (2,0) give (0.667, 0.667). Visualize checks that at
        /// least one segment exists before calling this.
        /// </summary>
        private MapEntities.GeoPoint GetCenterGeoPoint(List<MapEntities.ShapeSegment> segments)
        {
            double latSum = 0, longSum = 0;
            int count = 0;

            foreach (MapEntities.ShapeSegment ss in segments)
            {
                foreach (MapEntities.GeoPoint gp in ss.Points)
                {

                    latSum += gp.Lat;
                    longSum += gp.Long;
                    count++;
                }
            }

            return new MapEntities.GeoPoint(latSum / count, longSum / count);
        }

        /// <summary>
        /// The list is cleared first so hover only affects polygons from this call. A hidden item
        /// adds nothing. The label is added to the parent before the polygons.
        /// </summary>
        public override void Visualize()
        {
            polygons.Clear();

            if (!Item.Visible)
                return;

            if (Item.Text != null && !String.IsNullOrEmpty(Item.Text.Trim()))
            {
                if (Item.Segments.Count > 0)
                {
                    MapEntities.GeoPoint gp = GetCenterGeoPoint(Item.Segments);
                    AddToBaseControl(GetTextBlock(Item.Text, gp.Long, gp.Lat));
                }
            }

            foreach (MapEntities.ShapeSegment s in Item.Segments)
            {
                MapPolygon p = createPolygon(s);
                polygons.Add(p);
                AddToBaseControl(p);
            }
        }
    }
}
