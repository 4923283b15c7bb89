/*
 * Renders one MapDataResult onto a map control. Visualize clears the map and applies the result's
 * view settings and event handlers. It then builds a GeoLayer for each layer definition and
 * creates a GeoShape or GeoSymbol for each item. Each item is attached to the layer whose name
 * matches its CustomLayer and drawn, and finally the visible layers are added to the map. Layers
 * are created before items because SetItemLayer looks them up by name. After each pan or zoom,
 * layers are shown or collapsed according to their zoom range.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maps.MapControl;
using VirtualEarth.Business;
using MapEntities;
using System.Windows.Input;
using System.Windows;
using Microsoft.Maps.MapControl.Core;
using System.Windows.Browser;

namespace VirtualEarth.Business
{
    public class MapVisualizer
    {

        private Microsoft.Maps.MapControl.Map map;
        private MapEntities.MapDataResult result;

        public MapVisualizer(Microsoft.Maps.MapControl.Map map, MapEntities.MapDataResult result)
        {
            this.map = map;
            this.result = result;

        }

        public void Visualize()
        {
            map.Children.Clear();

            SetMapProperties();

            // A fresh container is created on each run and has to exist before CreateMapLayers and
            // the view-change handler read it.
            visualizationData = new GeoVisualization();

            CreateMapLayers();
        }

        private void SetMapProperties()
        {
            // Mode values not listed here leave the map's current mode unchanged.
            switch (result.MapProperties.BackgroundMode)
            {
                case MapEntities.Mode.Road:
                    map.Mode = new Microsoft.Maps.MapControl.RoadMode();
                    break;
                case MapEntities.Mode.MercatorMode:
                    map.Mode = new Microsoft.Maps.MapControl.Core.MercatorMode();
                    break;
                case MapEntities.Mode.AerialWithLabels:
                    map.Mode = new Microsoft.Maps.MapControl.AerialMode(true);
                    break;
                case MapEntities.Mode.Aerial:
                    map.Mode = new Microsoft.Maps.MapControl.AerialMode(false);
                    break;
            }

            map.NavigationVisibility = result.MapProperties.ShowNavigationControls ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            map.CopyrightVisibility = result.MapProperties.CopyrightVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            map.ScaleVisibility = result.MapProperties.ScaleVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            map.LogoVisibility = result.MapProperties.LogoVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // A zoom level of 0 or below, and a center of exactly (0,0), are treated as unset and
            // keep the control's current view.
            if (result.MapProperties.ZoomLevel > 0) map.ZoomLevel = result.MapProperties.ZoomLevel;
            map.CredentialsProvider = new Microsoft.Maps.MapControl.ApplicationIdCredentialsProvider(result.MapProperties.BingMapKeY);

            if (result.MapProperties.Center.Lat != 0 || result.MapProperties.Center.Long != 0)
            {
                map.Center = new Location(result.MapProperties.Center.Lat, result.MapProperties.Center.Long);
            }

            map.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(map_MouseWheel);
            map.ViewChangeEnd += new EventHandler<MapEventArgs>(map_ViewChangeEnd);
            map.ViewChangeStart += new EventHandler<MapEventArgs>(map_ViewChangeStart);
        }

        void map_ViewChangeStart(object sender, MapEventArgs e)
        {

        }

        /// <summary>
        /// A layer is visible when the zoom lies in its inclusive range. For example, Start 5 and
        /// End 10 show the layer at zoom 5 through 10 and collapse it at 12. Start and End both 0
        /// means every zoom level.
        /// </summary>
        void map_ViewChangeEnd(object sender, MapEventArgs e)
        {
            foreach (GeoLayer item in visualizationData.Layers)
            {
                if (((map.ZoomLevel <= item.LayerData.EndZoomLevel && map.ZoomLevel >= item.LayerData.StartZoomLevel)) || (item.LayerData.StartZoomLevel == 0 && item.LayerData.EndZoomLevel == 0))
                    item.Visibility = System.Windows.Visibility.Visible;
                else
                    item.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Marking the event handled stops the wheel from zooming when the result turns wheel zoom
        /// off.
        /// </summary>
        void map_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (!result.MapProperties.MouseWhellZoom)
                e.Handled = true;
        }

        /// <summary>
        /// Scans the layers in order and returns the first one with exactly that name, or null.
        /// </summary>
        public GeoLayer LayerByName(string name)
        {
            foreach (GeoLayer layer in visualizationData.Layers)
                if (layer.LayerData.Name == name)
                    return layer;

            return null;
        }

        /// <summary>
        /// Items with no matching layer keep Layer null and are drawn straight onto the map.
        /// </summary>
        private void SetItemLayer(GeoItem item)
        {
            GeoLayer geoLayer = LayerByName(item.Item.CustomLayer);
            if (geoLayer != null)
                item.Layer = geoLayer;
        }

        private GeoVisualization visualizationData;

        private void CreateMapLayers()
        {
            foreach (MapEntities.Layer layerData in result.MapProperties.Layers)
            {
                GeoLayer layer = new GeoLayer(layerData);

                visualizationData.Layers.Add(layer);

            }

            foreach (MapEntities.Shape shape in result.Shapes)
            {
                GeoShape geoShape = new GeoShape(map, shape);
                SetItemLayer(geoShape);
                geoShape.Visualize();
                visualizationData.Shapes.Add(geoShape);
            }

            foreach (MapEntities.Symbol symbol in result.Symbols)
            {
                GeoSymbol geoSymbol = new GeoSymbol(map, symbol);
                SetItemLayer(geoSymbol);
                geoSymbol.Visualize();

                visualizationData.Symbols.Add(geoSymbol);
            }


            CreateObjects();
        }


        /// <summary>
        /// Only visible layers are added to the map. Items assigned to a hidden layer are still
        /// built but never shown.
        /// </summary>
        private void CreateObjects()
        {
            foreach (GeoLayer layer in visualizationData.Layers)
            {
                if (layer.LayerData.Visible)
                    map.Children.Add(layer);
            }
        }
    }

    /// <summary>
    /// Holds what one Visualize run built. Each list is created on first access, so callers never
    /// see null.
    /// </summary>
    public class GeoVisualization
    {

        private List<GeoLayer> layers = null;
        private List<GeoShape> shapes = null;
        private List<GeoSymbol> symbols = null;

        public List<GeoLayer> Layers
        {
            get
            {
                if (layers == null)
                {
                    layers = new List<GeoLayer>();
                }
                return layers;
            }
        }

        public List<GeoShape> Shapes
        {
            get
            {
                if (shapes == null)
                    shapes = new List<GeoShape>();

                return shapes;
            }
        }

        public List<GeoSymbol> Symbols
        {
            get
            {
                if (symbols == null)
                    symbols = new List<GeoSymbol>();
                return symbols;
            }
        }

    }
}
