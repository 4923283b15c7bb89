// Stand-in for Silverlight's media, shapes and input types that the client calls: plain values.
using System;
using System.Windows.Media;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public override string ToString()
        {
            return "#" + A.ToString("X2") + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
        }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }

    public abstract class Transform
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public enum PenLineJoin { Round }

    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Effects
{
    public abstract class Effect
    {
    }

    public class DropShadowEffect : Effect
    {
        public Color Color { get; set; }
        /// <summary>
        /// BlurRadius, ShadowDepth and Color start at 0, 0 and transparent here, while
        /// Silverlight's DropShadowEffect starts at 5, 5 and black.
        /// </summary>
        public double BlurRadius { get; set; }
        public double ShadowDepth { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Shapes
{
    public class Polygon : FrameworkElement
    {
        public Brush Fill { get; set; }
        /// <summary>
        /// The enum has only Round, so an unset join reads as Round, while Silverlight's default is
        /// Miter.
        /// </summary>
        public PenLineJoin StrokeLineJoin { get; set; }
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public class MouseWheelEventArgs : MouseEventArgs
    {
        public int Delta { get; internal set; }
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);
}
