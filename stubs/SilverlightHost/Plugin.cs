// Stands in for the Silverlight browser plug-in: starts the application, prints its page as text
// and takes typed lines "<name> <value>" as drags of that slider.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using TesteCategorySlider;

namespace SilverlightHost
{
    public class Plugin
    {
        public readonly App App = new App();

        public Plugin()
        {
            Run(App.OnStartup);
        }

        public static void Main()
        {
            var plugin = new Plugin();
            Print(plugin.App.RootVisual, "");
            String line;
            while ((line = Console.ReadLine()) != null)
                plugin.Input(line);
            plugin.Run(plugin.App.OnExit);
        }

        public void Input(String line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var slider = words.Length == 2 ? FindSlider(((FrameworkElement)App.RootVisual).FindName(words[0]) as UIElement) : null;
            if (slider == null)
                Console.WriteLine("no slider named " + words.FirstOrDefault());
            else if (!Double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                Console.WriteLine("not a number: " + words[1]);
            else
            {
                if (slider.IsHitTestVisible)
                    Run(() => slider.Value = value);
                Console.WriteLine();
                Print(App.RootVisual, "");
            }
        }

        // An exception that escapes goes to Application.UnhandledException; unhandled, it stops the application.
        private void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = ex };
                App.OnUnhandledException(e);
                if (!e.Handled)
                    throw;
            }
            // Queued work runs at once on the calling thread, before Run returns, where
            // Silverlight's dispatcher runs it later on the UI thread.
            Deployment.Current.Dispatcher.Run();
        }

        private static IEnumerable<UIElement> Children(UIElement e) => e is UserControl u ? new[] { u.Content } : (e as Panel)?.Children ?? new();

        private static Slider FindSlider(UIElement e) => e as Slider ?? Children(e).Select(FindSlider).FirstOrDefault(s => s != null);

        // Each visible label with its grid cell, each slider's value and range, each named part.
        private static void Print(UIElement e, String indent)
        {
            var element = (FrameworkElement)e;
            var name = element.Name;
            if (e.Visibility == Visibility.Collapsed)
                return;
            if (e is Slider s)
                Console.WriteLine(indent + name + " " + s.Value + " (" + s.Minimum + ".." + s.Maximum + ")");
            else if (e is TextBlock && name != null)
                Console.WriteLine(indent + name + ": " + ((TextBlock)e).Text);
            else if (e is TextBlock || e is Image)
            {
                var span = Math.Max((Int32)e.GetValue(Grid.RowSpanProperty), (Int32)e.GetValue(Grid.ColumnSpanProperty));
                Console.WriteLine(indent + (e is Image i ? ((BitmapImage)i.Source).UriSource.ToString() : "\"" + ((TextBlock)e).Text + "\"")
                    + " row " + e.GetValue(Grid.RowProperty) + " col " + e.GetValue(Grid.ColumnProperty) + (span > 1 ? " span " + span : "")
                    + " " + element.HorizontalAlignment + " " + element.VerticalAlignment);
            }
            else if (name != null)
                Console.WriteLine(indent + name);
            foreach (var child in Children(e))
                Print(child, name == null ? indent : indent + "  ");
        }
    }
}
