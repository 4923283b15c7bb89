/*
 * Builds MapDataResult objects by hand, renders each onto a new Map through MapVisualizer, and
 * checks the map's mode, children, visibilities and reactions to simulated input. Show, Shape and
 * Symbol keep each test down to the data it cares about. Mouse input goes through Plugin's
 * MouseWheel, MouseLeftButtonUp, MouseEnter and MouseLeave. Browser effects are read from
 * HtmlPage.Window's Navigated and Evaluated lists, which a test clears before it acts. The last
 * two tests call GeoShape's HexToColor and GetOpacity directly, without rendering.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MapEntities;
using Microsoft.Maps.MapControl;
using Microsoft.Maps.MapControl.Core;
using VirtualEarth.Business;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Runs Visualize inside Plugin.Run, the same way the tests make later map changes, and returns
    /// the map so its state can be asserted.
    /// </summary>
    static Map Show(MapDataResult result)
    {
        Map map = new Map();
        Plugin.Run(() => new MapVisualizer(map, result).Visualize());
        return map;
    }

    /// <summary>
    /// Makes a visible shape with one segment per point array, in the order given. A null layer
    /// puts the shape's polygons straight into map.Children rather than into a GeoLayer.
    /// </summary>
    static Shape Shape(string layer, params GeoPoint[][] segments)
    {
        Shape shape = new Shape { Visible = true, CustomLayer = layer };
        foreach (GeoPoint[] points in segments)
            shape.Segments.Add(new ShapeSegment { Points = points.ToList() });
        return shape;
    }

    /// <summary>
    /// Shared vertices. The label-centre case in the shapes test is worked from these points.
    /// </summary>
    static GeoPoint[] Triangle = { new GeoPoint(0, 0), new GeoPoint(0, 4), new GeoPoint(3, 2) };

    /// <summary>
    /// Every symbol sits at latitude 1, longitude 2, which the symbols test reads back from
    /// MapLayer.PositionProperty.
    /// </summary>
    static Symbol Symbol(SymbolType type, bool visible = true)
    {
        return new Symbol { Visible = visible, SymbolTypeName = type, Location = new GeoPoint(1, 2) };
    }

    [Theory]
    [InlineData(Mode.Road, typeof(RoadMode), false)]
    [InlineData(Mode.Aerial, typeof(AerialMode), false)]
    [InlineData(Mode.AerialWithLabels, typeof(AerialMode), true)]
    [InlineData(Mode.MercatorMode, typeof(MercatorMode), false)]
    public void Settings_GiveTheMapItsModeVisibilitiesZoomKeyAndCenter(Mode mode, Type expected, bool labels)
    {
        MapDataResult result = new MapDataResult();
        SilverlightMapProperties settings = result.MapProperties;
        settings.BackgroundMode = mode;
        settings.ShowNavigationControls = false;
        settings.ScaleVisible = false;
        settings.ZoomLevel = 6;
        settings.BingMapKeY = "key";
        settings.Center = new GeoPoint(-33.9, 18.4);

        Map map = Show(result);

        Assert.Equal(expected, map.Mode.GetType());
        Assert.Equal(labels, map.Mode is AerialMode && ((AerialMode)map.Mode).Labels);
        Assert.Equal(new[] { Visibility.Collapsed, Visibility.Visible, Visibility.Collapsed, Visibility.Visible },
            new[] { map.NavigationVisibility, map.CopyrightVisibility, map.ScaleVisibility, map.LogoVisibility });
        Assert.Equal(6, map.ZoomLevel);
        Assert.Equal("key", ((ApplicationIdCredentialsProvider)map.CredentialsProvider).ApplicationId);
        Assert.Equal((-33.9, 18.4), (map.Center.Latitude, map.Center.Longitude));
    }

    /// <summary>
    /// At zoom 10 the map shows "Always", which has no zoom range, and "Near", which covers 5 to 8
    /// and so starts collapsed. "Hidden" gets no GeoLayer at all. A symbol naming a layer that does
    /// not exist is still drawn, directly on the map.
    /// </summary>
    [Fact]
    public void Layers_HoldTheirItems_AndFollowTheZoom()
    {
        MapDataResult result = new MapDataResult();
        result.MapProperties.ZoomLevel = 10;
        result.MapProperties.Layers.Add(new Layer { Name = "Always", Visible = true, Opacity = 0.4 });
        result.MapProperties.Layers.Add(new Layer { Name = "Near", Visible = true, StartZoomLevel = 5, EndZoomLevel = 8 });
        result.MapProperties.Layers.Add(new Layer { Name = "Hidden", Visible = false });
        result.Shapes.Add(Shape("Near", Triangle));
        Symbol symbol = Symbol(SymbolType.Anchor);
        symbol.CustomLayer = "Nowhere";
        result.Symbols.Add(symbol);

        Map map = Show(result);

        GeoLayer[] layers = map.Children.OfType<GeoLayer>().ToArray();
        Assert.Equal(new[] { "Always", "Near" }, layers.Select(l => l.Name));
        Assert.Equal(0.4, layers[0].Opacity);
        // The shape names "Near", so its polygon is a child of that layer and not of the map.
        Assert.IsType<MapPolygon>(Assert.Single(layers[1].Children));
        Assert.Single(map.Children.OfType<Image>());
        Assert.Equal(new[] { Visibility.Visible, Visibility.Collapsed }, layers.Select(l => l.Visibility));

        // Changing the zoom alone, without rendering again, brings "Near" into its 5 to 8 range
        // and makes it visible.
        Plugin.Run(() => map.ZoomLevel = 6);
        Assert.Equal(new[] { Visibility.Visible, Visibility.Visible }, layers.Select(l => l.Visibility));
    }

    [Fact]
    public void Shapes_AreAPolygonASegment_WithALabelAtTheirCentre()
    {
        MapDataResult result = new MapDataResult();
        Shape shape = Shape(null, Triangle, new[] { new GeoPoint(6, 6) });
        shape.Text = "Lake";
        shape.Tooltip = "tip";
        shape.BackgroundColor = "#80102030";
        shape.Transparency = TransparencyLevel.Middle;
        result.Shapes.Add(shape);
        result.Shapes.Add(Shape(null, Triangle)); // no Text: no label

        Map map = Show(result);

        MapPolygon[] polygons = map.Children.OfType<MapPolygon>().ToArray();
        // One polygon is made per segment, so two come from the first shape and one from the
        // second. This holds even for the single-point segment.
        Assert.Equal(3, polygons.Length);
        Assert.Equal(new[] { (0d, 0d), (0d, 4d), (3d, 2d) }, polygons[0].Locations.Select(l => (l.Latitude, l.Longitude)));
        Assert.Equal(Color.FromArgb(0x80, 0x10, 0x20, 0x30), ((SolidColorBrush)polygons[0].Fill).Color);
        // TransparencyLevel.Middle gives an opacity of 0.5, in line with the GetOpacity cases
        // below.
        Assert.Equal(0.5, polygons[0].Opacity);
        Assert.Equal("tip", ToolTipService.GetToolTip(polygons[0]));
        // Only the shape with Text gets a Border label.
        Border label = Assert.Single(map.Children.OfType<Border>());
        Assert.Equal("Lake", ((TextBlock)label.Child).Text);
        Location centre = (Location)label.GetValue(MapLayer.PositionProperty);
        // The centre is the mean of all points across both segments. Latitude is (0+0+3+6)/4 =
        // 2.25 and longitude is (0+4+2+6)/4 = 3.
        Assert.Equal((2.25, 3d), (centre.Latitude, centre.Longitude));
    }

    [Fact]
    public void Symbols_AreAnIconAtTheirLocation_UnlessNoneOrHidden()
    {
        MapDataResult result = new MapDataResult();
        Symbol house = Symbol(SymbolType.House);
        house.Tooltip = "home";
        result.Symbols.Add(house);
        result.Symbols.Add(Symbol(SymbolType.None));
        result.Symbols.Add(Symbol(SymbolType.Train, false));

        Map map = Show(result);

        // The None symbol and the hidden Train symbol add nothing, so the House icon is the map's
        // only child.
        Image image = (Image)Assert.Single(map.Children);
        string icon = ((BitmapImage)image.Source).UriSource.OriginalString;
        Assert.Equal("Resources/House.png", icon);
        // The icon URI is relative, so the image file must be copied beside the test output.
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, icon)));
        Assert.Equal((32d, 32d), (image.Width, image.Height));
        Location location = (Location)image.GetValue(MapLayer.PositionProperty);
        Assert.Equal((1d, 2d), (location.Latitude, location.Longitude));
        Assert.Equal(PositionOrigin.Center, image.GetValue(MapLayer.PositionOriginProperty));
        Assert.Equal("home", ToolTipService.GetToolTip(image));
    }

    [Theory]
    [InlineData(false, 5)]
    [InlineData(true, 6)]
    public void Wheel_ZoomsOnlyWhenMouseWheelZoomIsOn(bool wheelZoom, double zoom)
    {
        MapDataResult result = new MapDataResult();
        result.MapProperties.ZoomLevel = 5;
        result.MapProperties.MouseWhellZoom = wheelZoom;
        Map map = Show(result);

        // A wheel delta of 120 raises the zoom from 5 to 6, but only when MouseWhellZoom is set.
        Plugin.MouseWheel(map, 120);

        Assert.Equal(zoom, map.ZoomLevel);
    }

    [Fact]
    public void Click_ZoomsTheMap_OrOpensOrEvaluatesTheRedirectAddress()
    {
        MapDataResult result = new MapDataResult();
        result.MapProperties.ZoomLevel = 5;
        result.MapProperties.Layers.Add(new Layer { Name = "Near", Visible = true, StartZoomLevel = 8, EndZoomLevel = 10 });
        Shape shape = Shape(null, Triangle);
        shape.Behaviour.LeftMouseClick.ZoomToLevel = 9;
        result.Shapes.Add(shape);
        result.Symbols.Add(Symbol(SymbolType.Plus));
        result.Symbols[0].Behaviour.LeftMouseClick.RedirectAddress = "http://example.test/page";
        result.Symbols.Add(Symbol(SymbolType.Minus));
        result.Symbols[1].Behaviour.LeftMouseClick.RedirectAddress = "javascript:alert(1)";
        Map map = Show(result);
        // These lists are cleared after rendering, so only effects of the clicks below are
        // counted.
        HtmlPage.Window.Evaluated.Clear();
        HtmlPage.Window.Navigated.Clear();

        Plugin.MouseLeftButtonUp(map.Children.OfType<MapPolygon>().Single());
        Assert.Equal(9, map.ZoomLevel);
        // Zooming to 9 by click also brings "Near", with its 8 to 10 range, into view.
        Assert.Equal(Visibility.Visible, map.Children.OfType<GeoLayer>().Single().Visibility);

        Image[] images = map.Children.OfType<Image>().ToArray();
        Plugin.MouseLeftButtonUp(images[0]);
        Plugin.MouseLeftButtonUp(images[1]);
        // A web address is opened in a new window, logged as "_blank" plus the address. The
        // javascript: address is evaluated instead, and neither symbol click changes the zoom.
        Assert.Equal("_blank http://example.test/page", Assert.Single(HtmlPage.Window.Navigated));
        Assert.Equal("javascript:alert(1)", Assert.Single(HtmlPage.Window.Evaluated));
        Assert.Equal(9, map.ZoomLevel);
    }

    [Fact]
    public void Hover_ChangesAShapesOpacity_AndGrowsLabelsAndSymbols()
    {
        MapDataResult result = new MapDataResult();
        Shape shape = Shape(null, Triangle, Triangle);
        shape.Text = "Lake";
        shape.Behaviour.ItemTransparencyLevel = TransparencyLevel.Middle;
        result.Shapes.Add(shape);
        result.Symbols.Add(Symbol(SymbolType.Plane));
        Map map = Show(result);
        MapPolygon[] polygons = map.Children.OfType<MapPolygon>().ToArray();

        Plugin.MouseEnter(polygons[0]);
        // Hovering either polygon changes both, because ItemTransparencyLevel applies to the whole
        // shape. Leaving the polygon restores full opacity.
        Assert.Equal(new[] { 0.5, 0.5 }, polygons.Select(p => p.Opacity));
        Plugin.MouseLeave(polygons[0]);
        Assert.Equal(new[] { 1d, 1d }, polygons.Select(p => p.Opacity));

        foreach (FrameworkElement element in new FrameworkElement[] { map.Children.OfType<Border>().Single(), map.Children.OfType<Image>().Single() })
        {
            int z = Canvas.GetZIndex(element);
            Plugin.MouseEnter(element);
            ScaleTransform grown = (ScaleTransform)element.RenderTransform;
            Assert.Equal((2d, 2d), (grown.ScaleX, grown.ScaleY));
            // Both the label and the icon double in size and move above their old z-index while
            // hovered. Leaving drops the transform and restores the z-index.
            Assert.True(Canvas.GetZIndex(element) > z);
            Plugin.MouseLeave(element);
            Assert.Null(element.RenderTransform);
            Assert.Equal(z, Canvas.GetZIndex(element));
        }
    }

    /// <summary>
    /// Six digits give an opaque colour, and eight digits put alpha first. Bad hex digits and null
    /// both give the same fallback colour.
    /// </summary>
    [Theory]
    [InlineData("#102030", 255, 0x10, 0x20, 0x30)]
    [InlineData("#80102030", 0x80, 0x10, 0x20, 0x30)]
    [InlineData("#GG2030", 255, 251, 237, 187)]
    [InlineData(null, 255, 251, 237, 187)]
    public void HexToColor_ReadsSixOrEightDigits_ElseGivesItsFallback(string hex, byte a, byte r, byte g, byte b)
    {
        Assert.Equal(Color.FromArgb(a, r, g, b), new GeoShape(new Map(), new Shape()).HexToColor(hex));
    }

    /// <summary>
    /// None gives 1, Middle (in the shapes test) gives 0.5, MidiumPlus gives 0.25 and Max gives 0.
    /// </summary>
    [Theory]
    [InlineData(TransparencyLevel.None, 1)]
    [InlineData(TransparencyLevel.MidiumPlus, 0.25)]
    [InlineData(TransparencyLevel.Max, 0)]
    public void GetOpacity_FallsByAQuarterALevel(TransparencyLevel level, double opacity)
    {
        Assert.Equal(opacity, new GeoShape(new Map(), new Shape()).GetOpacity(level));
    }
}
