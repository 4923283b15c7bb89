/*
 * Starts App through Plugin.Start against the MapServerFixture stub, passing a xap address and the
 * RequestID and pageUri init parameters. Each test then checks the request line the stub logged
 * and the Grid that MainPage shows. One fixture serves the whole class. Tests put their data in
 * the fixture's folder under the RequestID as file name, so "missing", which has no file, gets a
 * 404.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Serialization;
using MapEntities;
using Microsoft.Maps.MapControl;
using VirtualEarth;
using VirtualEarth.Business;
using Xunit;

public class StartTests : IClassFixture<MapServerFixture>
{
    readonly MapServerFixture server;

    public StartTests(MapServerFixture server)
    {
        this.server = server;
    }

    /// <summary>
    /// The xap address sits under /ClientBin/ on the fixture's port. The default keeps a query
    /// string, so the tests can show that it is dropped.
    /// </summary>
    Grid Start(string requestID, string pageUri, string xap = "client.xap?v=1")
    {
        Uri source = new Uri($"http://127.0.0.1:{server.Port}/ClientBin/" + xap);
        App app = Plugin.Start<App>(source, new Dictionary<string, string> { { "RequestID", requestID }, { "pageUri", pageUri } });
        return (Grid)((MainPage)app.RootVisual).Content;
    }

    [Fact]
    public void Load_AsksMapAxdBesideThePage_AndShowsTheRequestsMap()
    {
        MapDataResult result = new MapDataResult();
        result.MapProperties.Layers.Add(new Layer { Name = "Cities", Visible = true });
        Shape shape = new Shape { Visible = true, CustomLayer = "Cities", Text = "" };
        shape.Segments.Add(new ShapeSegment { Points = { new GeoPoint(1, 2), new GeoPoint(3, 4), new GeoPoint(5, 2) } });
        result.Shapes.Add(shape);
        result.Symbols.Add(new Symbol { Visible = true, SymbolTypeName = SymbolType.Train, Location = new GeoPoint(7, 8) });
        using (StreamWriter file = new StreamWriter(Path.Combine(server.Folder, "load.xml")))
            new XmlSerializer(typeof(MapDataResult)).Serialize(file, result);
        string page = $"http://127.0.0.1:{server.Port}/site/page.aspx?id=7";

        Grid root = Start("load", page);

        // The data request goes to map.axd in the page's own folder, /site/. It carries t=result
        // and the URL-encoded page address. Rand comes last and varies, so only the prefix is
        // compared.
        Assert.StartsWith("GET /site/map.axd?RequestID=load&t=result&uri=" + WebUtility.UrlEncode(page) + "&Rand=", server.NextRequest());
        Map map = (Map)Assert.Single(root.Children);
        Assert.Equal(Visibility.Visible, map.Visibility);
        GeoLayer layer = map.Children.OfType<GeoLayer>().Single();
        Assert.Equal("Cities", layer.Name);
        Assert.IsType<MapPolygon>(Assert.Single(layer.Children));
        Assert.Single(map.Children.OfType<Image>());

        // With an empty pageUri, the request goes to the xap's path without the xap's own query.
        // This is the same whether or not the xap address had ?v=1.
        Start("load", "");
        Assert.StartsWith("GET /ClientBin/client.xap?RequestID=load&t=result&uri=&Rand=", server.NextRequest());
        Start("load", "", "client.xap");
        Assert.StartsWith("GET /ClientBin/client.xap?RequestID=load&t=result&uri=&Rand=", server.NextRequest());
    }

    [Fact]
    public void DownloadError_ShowsTheErrorInARowAboveTheMap()
    {
        Grid root = Start("missing", $"http://127.0.0.1:{server.Port}/page.aspx");

        // The stub's log line ends with the status code of the response it sent.
        Assert.EndsWith(" 404", server.NextRequest());
        TextBlock error = root.Children.OfType<TextBlock>().Single();
        Assert.Contains("404", error.Text);
        // The error text takes row 0, while the map in row 1 stays visible beneath it.
        Assert.Equal(0, error.GetValue(Grid.RowProperty));
        Map map = root.Children.OfType<Map>().Single();
        Assert.Equal(1, map.GetValue(Grid.RowProperty));
        Assert.Equal(Visibility.Visible, map.Visibility);
    }

    [Fact]
    public void BadData_IsReportedToThePage()
    {
        File.WriteAllText(Path.Combine(server.Folder, "bad.xml"), "<html>not map data</html>");
        HtmlPage.Window.Evaluated.Clear();

        Start("bad", $"http://127.0.0.1:{server.Port}/page.aspx");

        // The XmlSerializer failure reaches the page as a JavaScript Error thrown through
        // HtmlPage.Window.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application There is an error in XML document", Assert.Single(HtmlPage.Window.Evaluated));
    }
}
