// Stands in for Silverlight's application model, dispatcher, images and browser bridge.
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        // Reads the view at "/Assembly;component/path" into the component.
        public static void LoadComponent(Object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var assembly = Assembly.Load(parts[0]);
            using (var view = assembly.GetManifestResourceStream(parts[1]))
                new XamlLoader(component, assembly).Fill(component, XElement.Load(view));
        }

        // The plug-in raises these.
        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);
        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);
    }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public Boolean Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> work = new();

        /// <summary>
        /// Returns nothing here, unlike Silverlight's BeginInvoke, which returns a
        /// DispatcherOperation; the action waits in the queue until Run.
        /// </summary>
        public void BeginInvoke(Action a) => work.Enqueue(a);

        // The plug-in runs the queued work after each call.
        internal void Run()
        {
            while (work.Count > 0)
                work.Dequeue()();
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        // Stands for the hosting page: prints the script that it receives.
        public Object Eval(String code)
        {
            Console.WriteLine("page: " + code);
            // Always null, whereas Silverlight's Eval runs the script in the page and returns its
            // result.
            return null;
        }
    }
}

namespace System.Windows.Media
{
    public class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage(Uri uriSource) : ImageSource
    {
        public Uri UriSource { get; } = uriSource;
    }
}

// Named only in App.xaml.cs's usings.
namespace System.Windows.Ink
{
    public class Stroke { }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard { }
}
