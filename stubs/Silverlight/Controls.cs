// Stand-in for Silverlight's System.Windows.Controls: plain elements that keep what is set on them.
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Content == null ? base.Elements : new[] { Content }; }
        }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// Adding an element that already has a parent does not throw on this plain list, though
        /// Silverlight's Children collection does throw.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> Elements
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = new DependencyProperty();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();

        public static void SetRow(FrameworkElement element, int value)
        {
            element.SetValue(RowProperty, value);
        }
    }

    public class RowDefinition
    {
        public double MaxHeight { get; set; } = double.PositiveInfinity;
    }

    public class Canvas : Panel
    {
        static readonly DependencyProperty ZIndexProperty = new DependencyProperty();

        public static void SetZIndex(UIElement element, int value)
        {
            element.SetValue(ZIndexProperty, value);
        }

        public static int GetZIndex(UIElement element)
        {
            return (int)(element.GetValue(ZIndexProperty) ?? 0);
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        /// <summary>
        /// The enum here has only Center, so an unset alignment reads as Center, where
        /// Silverlight's default is Left.
        /// </summary>
        public TextAlignment TextAlignment { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public Brush Foreground { get; set; }
        public double FontSize { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontStyle FontStyle { get; set; }
    }

    public class Border : FrameworkElement
    {
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public UIElement Child { get; set; }

        internal override IEnumerable<UIElement> Elements
        {
            get { return Child == null ? base.Elements : new[] { Child }; }
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public static class ToolTipService
    {
        static readonly DependencyProperty ToolTipProperty = new DependencyProperty();

        public static void SetToolTip(DependencyObject element, object value)
        {
            element.SetValue(ToolTipProperty, value);
        }

        public static object GetToolTip(DependencyObject element)
        {
            return element.GetValue(ToolTipProperty);
        }
    }
}
