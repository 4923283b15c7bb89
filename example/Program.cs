// Plays the Silverlight plug-in's part: `example REQUESTID PAGEURI [SOURCE]` starts App with those
// init parameters, loaded from SOURCE, and when the app is idle prints what the page shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Maps.MapControl;

static class Program
{
    static void Main(string[] args)
    {
        // With no third argument the app is loaded from this address, which becomes its
        // Host.Source. The first two arguments are required; with fewer, the indexing on the next
        // line throws.
        Uri source = new Uri(args.Length > 2 ? args[2] : "http://localhost/ClientBin/VirtualEarth.xap?v=1");
        // These become StartupEventArgs.InitParams when Start raises the app's Startup event.
        Dictionary<string, string> initParams = new Dictionary<string, string> { { "RequestID", args[0] }, { "pageUri", args[1] } };
        // Start returns only once no work is queued and no download is open, so the tree printed
        // below already holds what the app built from fetched data.
        Application app = Plugin.Start<VirtualEarth.App>(source, initParams);
        // The root must be a UserControl whose Content is a Grid, and each row a TextBlock or a
        // Map; any other element makes a cast throw.
        foreach (UIElement row in ((Grid)((UserControl)app.RootVisual).Content).Children)
        {
            if (row is TextBlock)
                Console.WriteLine("error row: " + ((TextBlock)row).Text);
            else
                Print((Map)row);
        }
    }

    static void Print(Map map)
    {
        AerialMode aerial = map.Mode as AerialMode;
        // For example, new AerialMode(true) prints "AerialMode with labels", and a RoadMode prints
        // just "RoadMode".
        string mode = map.Mode.GetType().Name + (aerial == null ? "" : aerial.Labels ? " with labels" : " without labels");
        // Unless the provider is an ApplicationIdCredentialsProvider this is null, and the key is
        // printed empty.
        ApplicationIdCredentialsProvider key = map.CredentialsProvider as ApplicationIdCredentialsProvider;
        Console.WriteLine("map: " + map.Visibility + ", " + mode + ", zoom " + Number(map.ZoomLevel) + ", center " + At(map.Center));
        Console.WriteLine("  navigation " + map.NavigationVisibility + ", copyright " + map.CopyrightVisibility + ", scale "
            + map.ScaleVisibility + ", logo " + map.LogoVisibility + ", key " + (key == null ? "" : key.ApplicationId));
        Print(map.Children, "  ");
    }

    static void Print(List<UIElement> elements, string indent)
    {
        foreach (UIElement element in elements)
        {
            string tooltip = ToolTipService.GetToolTip(element) == null ? "" : ", tooltip \"" + ToolTipService.GetToolTip(element) + "\"";
            // A layer prints its own line and then its children two spaces deeper; an element of a
            // type not matched here prints nothing.
            if (element is MapLayer)
            {
                MapLayer layer = (MapLayer)element;
                Console.WriteLine(indent + "layer " + layer.Name + ": " + layer.Visibility + ", opacity " + Number(layer.Opacity));
                Print(layer.Children, indent + "  ");
            }
            else if (element is MapPolygon)
            {
                MapPolygon polygon = (MapPolygon)element;
                // Fill must be a SolidColorBrush; its color prints as #AARRGGBB, for example
                // #FF102030.
                Console.WriteLine(indent + "polygon " + string.Join(" ", polygon.Locations.ConvertAll(At)) + ", fill "
                    + ((SolidColorBrush)polygon.Fill).Color + ", opacity " + Number(polygon.Opacity) + tooltip);
            }
            else if (element is Border)
                Console.WriteLine(indent + "label \"" + ((TextBlock)((Border)element).Child).Text + "\" at " + At(Position(element)));
            else if (element is Image)
                Console.WriteLine(indent + "symbol " + ((BitmapImage)((Image)element).Source).UriSource + " at " + At(Position(element)) + tooltip);
        }
    }

    /// <summary>
    /// An element with no position set gives null here, and At then throws a
    /// NullReferenceException.
    /// </summary>
    static Location Position(UIElement element)
    {
        return (Location)element.GetValue(MapLayer.PositionProperty);
    }

    static string At(Location location)
    {
        return Number(location.Latitude) + "," + Number(location.Longitude);
    }

    /// <summary>
    /// The invariant culture keeps the decimal point, so -33.9 prints as "-33.9" on any machine.
    /// </summary>
    static string Number(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
