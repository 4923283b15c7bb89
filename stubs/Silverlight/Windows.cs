// Stand-in for the Silverlight runtime's System.Windows types that the client calls: plain classes
// that keep what is set on them. The plug-in's part is in Interop.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Silverlight creates these through DependencyProperty.Register, with metadata that gives each
    /// a default value; here each is a bare object used only as a dictionary key.
    /// </summary>
    public sealed class DependencyProperty
    {
    }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// An unset property reads as null here, where Silverlight returns the property's default
        /// value; Canvas.GetZIndex maps that null to 0 itself.
        /// </summary>
        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : null;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    public enum Visibility { Visible, Collapsed }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public Transform RenderTransform { get; set; }
        public Effect Effect { get; set; }
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseWheelEventHandler MouseWheel;

        // The elements that this one holds, for Loaded and FindName.
        internal virtual IEnumerable<UIElement> Elements
        {
            get { return new UIElement[0]; }
        }

        // Input that the plug-in raises on this element, which is its OriginalSource.
        internal void RaiseMouseEnter()
        {
            if (MouseEnter != null) MouseEnter(this, new MouseEventArgs { OriginalSource = this });
        }

        internal void RaiseMouseLeave()
        {
            if (MouseLeave != null) MouseLeave(this, new MouseEventArgs { OriginalSource = this });
        }

        /// <summary>
        /// The event reaches only this element's handlers, while Silverlight routes
        /// MouseLeftButtonUp and MouseWheel on up through the parent elements.
        /// </summary>
        internal void RaiseMouseLeftButtonUp()
        {
            if (MouseLeftButtonUp != null) MouseLeftButtonUp(this, new MouseButtonEventArgs { OriginalSource = this });
        }

        internal void RaiseMouseWheel(int delta)
        {
            MouseWheelEventArgs e = new MouseWheelEventArgs { OriginalSource = this, Delta = delta };
            if (MouseWheel != null) MouseWheel(this, e);
            OnMouseWheel(e);
        }

        // What the element itself does with a wheel, after its handlers.
        protected virtual void OnMouseWheel(MouseWheelEventArgs e)
        {
        }
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty = new DependencyProperty();
        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            if (Loaded != null) Loaded(this, new RoutedEventArgs { OriginalSource = this });
        }

        /// <summary>
        /// This element is checked first, then its Elements depth first, and the first match is
        /// returned, while Silverlight looks the name up in the XAML namescope.
        /// </summary>
        public object FindName(string name)
        {
            if (Name == name)
                return this;
            foreach (UIElement element in Elements)
            {
                object found = element is FrameworkElement ? ((FrameworkElement)element).FindName(name) : null;
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        // The address that the plug-in loaded the application from, set before it creates one.
        internal static Uri source;

        public Application()
        {
            Current = this;
            Host = new SilverlightHost(source);
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }
        public event StartupEventHandler Startup;
#pragma warning disable CS0067 // the page's unloading, which would raise it, is not stood in for
        public event EventHandler Exit;
#pragma warning restore CS0067
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void RaiseStartup(IDictionary<string, string> initParams)
        {
            if (Startup != null) Startup(this, new StartupEventArgs { InitParams = initParams });
        }

        internal bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            if (UnhandledException != null) UnhandledException(this, e);
            return e.Handled;
        }

        // Reads the XAML of "/Assembly;component/Path" from that assembly's resources and builds
        // the elements that it declares under component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // Only the element tree and each x:Name are built from the XAML; every other attribute
            // and every property element, resources included, is skipped, while Silverlight's
            // LoadComponent applies them all.
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
                Build(component, XElement.Load(stream));
        }

        static void Build(object parent, XElement xaml)
        {
            foreach (XElement child in xaml.Elements())
            {
                if (child.Name.LocalName.Contains("."))
                    continue; // a property element, such as Application.Resources
                UIElement element = (UIElement)Activator.CreateInstance(XamlType(child.Name));
                XAttribute name = child.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
                if (name != null)
                    ((FrameworkElement)element).Name = name.Value;
                if (parent is Panel)
                    ((Panel)parent).Children.Add(element);
                else
                    ((UserControl)parent).Content = element;
                Build(element, child);
            }
        }

        static Type XamlType(XName name)
        {
            const string clr = "clr-namespace:";
            if (!name.NamespaceName.StartsWith(clr))
                return typeof(UserControl).Assembly.GetType("System.Windows.Controls." + name.LocalName, true);
            string[] parts = name.NamespaceName.Substring(clr.Length).Split(new[] { ";assembly=" }, StringSplitOptions.None);
            return Type.GetType(parts[0] + "." + name.LocalName + ", " + parts[1], true);
        }
    }

    public sealed class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    // The UI thread's queue: the work that BeginInvoke queues and that WebClient posts back through
    // the thread's SynchronizationContext, whose open operations are the downloads still running.
    public sealed class Dispatcher : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        int open;

        /// <summary>
        /// This returns nothing, while Silverlight's BeginInvoke returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            lock (queue)
            {
                queue.Enqueue(a);
                Monitor.PulseAll(queue);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            BeginInvoke(() => d(state));
        }

        public override void OperationStarted()
        {
            lock (queue)
                open++;
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                open--;
                Monitor.PulseAll(queue);
            }
        }

        // Runs the queued work on this thread until nothing is queued and no download is open. An
        // exception that escapes goes to Application.UnhandledException; unhandled, it is thrown on.
        internal void Run()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SetSynchronizationContext(this);
            try
            {
                while (true)
                {
                    Action next;
                    lock (queue)
                    {
                        while (queue.Count == 0)
                        {
                            if (open == 0)
                                return;
                            Monitor.Wait(queue);
                        }
                        next = queue.Dequeue();
                    }
                    try
                    {
                        next();
                    }
                    catch (Exception exception)
                    {
                        if (Application.Current == null || !Application.Current.RaiseUnhandledException(exception))
                            throw;
                    }
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    // Only built, never drawn: the stand-in keeps no lengths.
    public struct Thickness
    {
        public Thickness(double uniformLength)
        {
        }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius)
        {
        }
    }

    public enum TextAlignment { Center }

    public enum TextWrapping { NoWrap, Wrap }

    public enum FontWeight { Normal }

    public static class FontWeights
    {
        public static FontWeight Normal { get { return FontWeight.Normal; } }
    }

    public enum FontStyle { Normal }

    public static class FontStyles
    {
        public static FontStyle Normal { get { return FontStyle.Normal; } }
    }
}
