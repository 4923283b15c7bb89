// Stand-in for the Silverlight browser plug-in's part: it starts an Application with the page's
// init parameters, shows its RootVisual, raises input on elements, and runs the app's UI work on
// the calling thread until the app is idle.
using System;
using System.Collections.Generic;

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        internal SilverlightHost(Uri source)
        {
            Source = source;
        }

        public Uri Source { get; private set; }
    }

    public static class Plugin
    {
        // Loads T from source, raises Startup, shows RootVisual (Loaded on it and the elements under it).
        public static T Start<T>(Uri source, IDictionary<string, string> initParams) where T : Application, new()
        {
            T app = null;
            Run(() =>
            {
                Application.source = source;
                app = new T();
                app.RaiseStartup(initParams);
                Load(app.RootVisual);
            });
            return app;
        }

        // Queues work on the UI thread and runs until nothing is queued and no download is open.
        public static void Run(Action work)
        {
            Deployment.Current.Dispatcher.BeginInvoke(work);
            Deployment.Current.Dispatcher.Run();
        }

        public static void MouseEnter(UIElement element)
        {
            Run(element.RaiseMouseEnter);
        }

        public static void MouseLeave(UIElement element)
        {
            Run(element.RaiseMouseLeave);
        }

        public static void MouseLeftButtonUp(UIElement element)
        {
            Run(element.RaiseMouseLeftButtonUp);
        }

        public static void MouseWheel(UIElement element, int delta)
        {
            Run(() => element.RaiseMouseWheel(delta));
        }

        static void Load(UIElement element)
        {
            if (element is FrameworkElement)
                ((FrameworkElement)element).RaiseLoaded();
            foreach (UIElement child in element.Elements)
                Load(child);
        }
    }
}
