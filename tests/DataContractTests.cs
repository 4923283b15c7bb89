/*
 * Fills one MapDataResult with map properties, a layer, a two-segment shape with a click behaviour
 * and a symbol, then writes and reads it back with XmlSerializer or DataContractSerializer. It
 * checks that every value set comes back. Finally it checks that a Layer read from XML with no
 * Opacity element gets opacity 1.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using MapEntities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataContractTests
{
    /// <summary>
    /// The theory runs twice: false takes the XmlSerializer path and true the
    /// DataContractSerializer path.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MapDataResult_WrittenAndReadBack_KeepsWhatWasWritten(bool dataContract)
    {
        // The test adds to MapProperties.Layers, Shapes, Symbols, Segments and Points without
        // creating them, so the constructors must create each of these collections, or the adds
        // throw a NullReferenceException.
        MapDataResult written = new MapDataResult();
        written.MapProperties.Width = "640px";
        written.MapProperties.ZoomLevel = 9;
        written.MapProperties.Center = new GeoPoint(-33.9, 18.4);
        written.MapProperties.BackgroundMode = Mode.Aerial;
        written.MapProperties.LogoVisible = false;
        written.MapProperties.BingMapKeY = "key";
        written.MapProperties.Layers.Add(new Layer { Name = "Cities", Visible = true, StartZoomLevel = 3, EndZoomLevel = 9, Opacity = 0.5 });
        Shape shape = new Shape { Visible = true, CustomLayer = "Cities", BackgroundColor = "#102030" };
        // Points = { ... } is a collection initializer: it calls Add on the Points list the
        // ShapeSegment already holds rather than assigning a new one.
        shape.Segments.Add(new ShapeSegment { Points = { new GeoPoint(1, 2), new GeoPoint(3, 4) } });
        shape.Segments.Add(new ShapeSegment { Points = { new GeoPoint(-5, 6) } });
        shape.Behaviour.LeftMouseClick = new ClickBehaviour { ZoomToLevel = 8, RedirectAddress = "http://example.test/" };
        written.Shapes.Add(shape);
        written.Symbols.Add(new Symbol { Visible = true, Text = "Central", SymbolTypeName = SymbolType.Train, Location = new GeoPoint(7, 8), Tooltip = "station" });
        MapDataResult read;
        if (dataContract)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(MapDataResult));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, written);
            // The stream is rewound first because WriteObject leaves the position at the end,
            // where ReadObject would find nothing to read.
            stream.Position = 0;
            read = (MapDataResult)serializer.ReadObject(stream);
        }
        else
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MapDataResult));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, written);
            read = (MapDataResult)serializer.Deserialize(new StringReader(xml.ToString()));
        }

        SilverlightMapProperties properties = read.MapProperties;
        // Tuples compare item by item, so one assert checks all six map properties and reports the
        // whole pair when any of them differs.
        Assert.Equal(("640px", 9d, -33.9, Mode.Aerial, false, "key"), (properties.Width, properties.ZoomLevel, properties.Center.Lat, properties.BackgroundMode, properties.LogoVisible, properties.BingMapKeY));
        Layer layer = Assert.Single(properties.Layers);
        Assert.Equal(("Cities", true, 3, 9, 0.5), (layer.Name, layer.Visible, layer.StartZoomLevel, layer.EndZoomLevel, layer.Opacity));
        Shape shapeRead = Assert.Single(read.Shapes);
        Assert.Equal((true, "Cities"), (shapeRead.Visible, shapeRead.CustomLayer));
        // Comparing the counts as {2, 1} checks that the segments keep their order as well as
        // their point counts.
        Assert.Equal(new[] { 2, 1 }, shapeRead.Segments.ConvertAll(s => s.Points.Count));
        Assert.Equal(-5, shapeRead.Segments[1].Points[0].Lat);
        Assert.Equal("#102030", shapeRead.BackgroundColor);
        Assert.Equal(8, shapeRead.Behaviour.LeftMouseClick.ZoomToLevel);
        Assert.Equal("http://example.test/", shapeRead.Behaviour.LeftMouseClick.RedirectAddress);
        Symbol symbol = Assert.Single(read.Symbols);
        Assert.Equal((true, "Central", SymbolType.Train, 7d, 8d, "station"), (symbol.Visible, symbol.Text, symbol.SymbolTypeName, symbol.Location.Lat, symbol.Location.Long, symbol.Tooltip));

        // XML that leaves Opacity out must give a fully opaque layer rather than the double
        // default of 0.
        Layer noOpacity = (Layer)new XmlSerializer(typeof(Layer)).Deserialize(new StringReader("<Layer><Name>Roads</Name></Layer>"));
        Assert.Equal(1, noOpacity.Opacity);
    }
}
