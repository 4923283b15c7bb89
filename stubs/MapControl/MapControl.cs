// Stand-in for the Bing Maps Silverlight control: a plain map that keeps what is set on it. After
// its zoom or center is set, the view change ends through the dispatcher; a wheel that no handler
// takes zooms it one level per notch.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.Maps.MapControl.Core;

namespace Microsoft.Maps.MapControl.Core
{
    public abstract class MapMode
    {
    }

    public class MercatorMode : MapMode
    {
    }
}

namespace Microsoft.Maps.MapControl
{
    public class Map : FrameworkElement
    {
        double zoomLevel = 1;
        Location center = new Location(0, 0);

        public List<UIElement> Children { get; } = new List<UIElement>();
        public MapMode Mode { get; set; } = new RoadMode();
        public CredentialsProvider CredentialsProvider { get; set; }
        public Visibility NavigationVisibility { get; set; }
        public Visibility CopyrightVisibility { get; set; }
        public Visibility ScaleVisibility { get; set; }
        public Visibility LogoVisibility { get; set; }
#pragma warning disable CS0067 // the end of a view change is all that the stand-in raises
        public event EventHandler<MapEventArgs> ViewChangeStart;
#pragma warning restore CS0067
        public event EventHandler<MapEventArgs> ViewChangeEnd;

        public double ZoomLevel
        {
            get { return zoomLevel; }
            set
            {
                zoomLevel = value;
                EndViewChange();
            }
        }

        public Location Center
        {
            get { return center; }
            set
            {
                center = value;
                EndViewChange();
            }
        }

        void EndViewChange()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                if (ViewChangeEnd != null) ViewChangeEnd(this, new MapEventArgs());
            });
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (!e.Handled)
                ZoomLevel += e.Delta / 120;
        }
    }

    public class MapEventArgs : EventArgs
    {
    }

    public class MapLayer : Panel
    {
        public static readonly DependencyProperty PositionProperty = new DependencyProperty();
        public static readonly DependencyProperty PositionOriginProperty = new DependencyProperty();
    }

    public class MapPolygon : System.Windows.Shapes.Polygon
    {
        public LocationCollection Locations { get; set; }
    }

    /// <summary>
    /// Latitude and Longitude are fixed at construction here, while the Bing Maps Location lets
    /// both be set and can also carry an altitude.
    /// </summary>
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }

    public class LocationCollection : List<Location>
    {
    }

    public enum PositionOrigin { Center }

    public class RoadMode : MercatorMode
    {
    }

    public class AerialMode : MercatorMode
    {
        public AerialMode(bool labels)
        {
            Labels = labels;
        }

        public bool Labels { get; private set; }
    }

    public abstract class CredentialsProvider
    {
    }

    public class ApplicationIdCredentialsProvider : CredentialsProvider
    {
        public ApplicationIdCredentialsProvider(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; private set; }
    }
}
