/*
 * Wraps a MapEntities.Layer record as a map layer control, applying the record's visibility and
 * opacity once at construction, so later changes to the record don't reach the control.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Maps.MapControl.Core;
using MapEntities;
using Microsoft.Maps.MapControl;

namespace VirtualEarth.Business
{
    public class GeoLayer: Microsoft.Maps.MapControl.MapLayer
    {
        public GeoLayer(MapEntities.Layer layer)
        {
            this.LayerData = layer;
            // Name is copied once here, so later renames of the layer record won't show.
            Name = layer.Name;

            // Must follow the LayerData assignment, since InitLayer reads it.
            InitLayer();
        }

        public MapEntities.Layer LayerData { get; private set; }

        private void InitLayer()
        {
            // Collapsed removes a hidden layer from layout as well as from view.
            this.Visibility = LayerData.Visible ? Visibility.Visible : Visibility.Collapsed;
            this.Opacity = LayerData.Opacity;
            
        }

    }
}
