using MapEntities;
using Microsoft.Maps.MapControl;

namespace VirtualEarth.Business
{
    public class GeoLayer : MapLayer
    {
        public Layer LayerData { get; private set; }

        public GeoLayer(Layer layer)
		{
			LayerData = layer;
			// Name is copied once here, so later renames of the layer record won't show.
			Name = layer.Name;
		}
	}
}
