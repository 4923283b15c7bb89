using System.IO;
using System.Xml.Serialization;
using MapEntities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataContractTests
{
    [Fact]
    public void MapDataResult_WrittenAndReadBackByXmlSerializer_KeepsWhatWasWritten()
    {
        MapDataResult written = new MapDataResult();
        written.MapProperties.Layers.Add(new Layer { Name = "Cities", Visible = true, StartZoomLevel = 3, EndZoomLevel = 9, Opacity = 0.5 });
        Shape shape = new Shape { Visible = true, CustomLayer = "Cities", BackgroundColor = "#102030" };
        shape.Segments.Add(new ShapeSegment { Points = { new GeoPoint(1, 2), new GeoPoint(3, 4) } });
        shape.Segments.Add(new ShapeSegment { Points = { new GeoPoint(-5, 6) } });
        shape.Behaviour.LeftMouseClick = new ClickBehaviour { ZoomToLevel = 8, RedirectAddress = "http://example.test/" };
        written.Shapes.Add(shape);
        written.Symbols.Add(new Symbol { SymbolTypeName = SymbolType.Train, Location = new GeoPoint(7, 8), Tooltip = "station" });
        XmlSerializer serializer = new XmlSerializer(typeof(MapDataResult));
        StringWriter xml = new StringWriter();
        serializer.Serialize(xml, written);

        MapDataResult read = (MapDataResult)serializer.Deserialize(new StringReader(xml.ToString()));

        Layer layer = Assert.Single(read.MapProperties.Layers);
        Assert.Equal(("Cities", true, 3, 9, 0.5), (layer.Name, layer.Visible, layer.StartZoomLevel, layer.EndZoomLevel, layer.Opacity));
        Shape shapeRead = Assert.Single(read.Shapes);
        Assert.Equal(new[] { 2, 1 }, shapeRead.Segments.ConvertAll(s => s.Points.Count));
        Assert.Equal(-5, shapeRead.Segments[1].Points[0].Lat);
        Assert.Equal("#102030", shapeRead.BackgroundColor);
        Assert.Equal(8, shapeRead.Behaviour.LeftMouseClick.ZoomToLevel);
        Assert.Equal("http://example.test/", shapeRead.Behaviour.LeftMouseClick.RedirectAddress);
        Symbol symbol = Assert.Single(read.Symbols);
        Assert.Equal((SymbolType.Train, 7d, 8d, "station"), (symbol.SymbolTypeName, symbol.Location.Lat, symbol.Location.Long, symbol.Tooltip));

        Layer noOpacity = (Layer)new XmlSerializer(typeof(Layer)).Deserialize(new StringReader("<Layer><Name>Roads</Name></Layer>"));
        Assert.Equal(1, noOpacity.Opacity);
    }
}
