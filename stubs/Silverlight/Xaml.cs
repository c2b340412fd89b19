// Stands in for Silverlight's XAML reader and data binding: only what the project's views use.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader(Object component, Assembly assembly)
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private FrameworkElement Root => (FrameworkElement)component;

        private Object Create(XElement e)
        {
            var o = Activator.CreateInstance(TypeOf(e.Name));
            Fill(o, e);
            return o;
        }

        internal void Fill(Object o, XElement e)
        {
            foreach (var a in e.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (a.Name == X + "Name")
                    Root.NameScope[((FrameworkElement)o).Name = a.Value] = o;
                else if (a.Name.Namespace != X)
                    Set(o, a.Name.LocalName, a.Value);
            }
            foreach (var c in e.Elements())
            {
                // A property element fills the property's list, or its dictionary by x:Key.
                if (c.Name.LocalName.Contains('.'))
                {
                    var items = o.GetType().GetProperty(c.Name.LocalName.Split('.')[1]).GetValue(o);
                    foreach (var i in c.Elements())
                    {
                        if (items is IDictionary d)
                            d.Add(i.Attribute(X + "Key").Value, Create(i));
                        else
                            ((IList)items).Add(Create(i));
                    }
                }
                else if (o is Panel)
                    ((Panel)o).Children.Add((UIElement)Create(c));
                else
                    ((UserControl)o).Content = (UIElement)Create(c);
            }
        }

        // An event goes to the code-behind's method of that name; Owner.Name is attached.
        private void Set(Object o, String name, String text)
        {
            var ev = o.GetType().GetEvent(name);
            if (ev != null)
            {
                ev.AddEventHandler(o, Delegate.CreateDelegate(ev.EventHandlerType, component, text));
                return;
            }
            var value = text.StartsWith("{") ? Markup(text) : text;
            var dp = DependencyProperty.Find(name.Contains('.') ? TypeOf(name.Split('.')[0]) : o.GetType(), name.Split('.').Last());
            var property = o.GetType().GetProperty(name);
            if (value is Binding binding)
                binding.Join((DependencyObject)o, dp, (DependencyObject)Root.FindName(binding.ElementName));
            else if (dp != null)
                ((DependencyObject)o).SetValue(dp, DependencyProperty.Convert(value, dp.PropertyType));
            else
                property.SetValue(o, DependencyProperty.Convert(value, property.PropertyType));
        }

        // {StaticResource key} or {Binding Path, Name=value, ...}
        private Object Markup(String text)
        {
            var words = text.Substring(1, text.Length - 2).Split(' ', 2);
            if (words[0] == "StaticResource")
                return Root.Resources[words[1]];
            var binding = new Binding();
            foreach (var arg in words.Skip(1).SelectMany(w => w.Split(',')).Select(w => w.Trim().Split('=', 2)))
            {
                if (arg.Length == 1)
                    binding.Path = arg[0];
                else
                    Set(binding, arg[0], arg[1]);
            }
            return binding;
        }

        // The default xmlns maps to Silverlight's types, clr-namespace: to the namespace it names.
        private Type TypeOf(XName name)
        {
            if (!name.NamespaceName.StartsWith("clr-namespace:"))
                return typeof(UIElement).Assembly.GetExportedTypes().First(t => t.Name == name.LocalName);
            var parts = name.NamespaceName.Substring(14).Split(";assembly=");
            return (parts.Length > 1 ? Assembly.Load(parts[1]) : assembly).GetType(parts[0] + "." + name.LocalName);
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture);
        Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture);
    }

    /// <summary>
    /// Has no OneTime member, unlike Silverlight's BindingMode.
    /// </summary>
    public enum BindingMode { OneWay, TwoWay }

    public class Binding
    {
        private Boolean busy;

        /// <summary>
        /// A plain string here, where Silverlight's Binding.Path is a PropertyPath; it names one
        /// dependency property of the source, not a dotted path.
        /// </summary>
        public String Path { get; set; }
        public String ElementName { get; set; }
        public BindingMode Mode { get; set; }
        public IValueConverter Converter { get; set; }
        public Object ConverterParameter { get; set; }

        // A change of the source reaches the target; with TwoWay a change of the target goes back
        // to the source. With no Path the source element itself is the value.
        internal void Join(DependencyObject target, DependencyProperty targetProperty, DependencyObject source)
        {
            var sourceProperty = Path == null ? null : DependencyProperty.Find(source.GetType(), Path);
            Action update = () => Pass(() =>
            {
                var value = Path == null ? source : source.GetValue(sourceProperty);
                if (Converter != null)
                    value = Converter.Convert(value, targetProperty.PropertyType, ConverterParameter, CultureInfo.CurrentCulture);
                target.SetValue(targetProperty, DependencyProperty.Convert(value, targetProperty.PropertyType));
            });
            source.Changed += p => { if (Path == null || p == sourceProperty) update(); };
            if (Mode == BindingMode.TwoWay)
                target.Changed += p => { if (p == targetProperty) Pass(() => source.SetValue(sourceProperty, DependencyProperty.Convert(target.GetValue(targetProperty), sourceProperty.PropertyType))); };
            update();
        }

        // A value on its way through the binding doesn't come back through it.
        private void Pass(Action a)
        {
            if (busy)
                return;
            busy = true;
            try
            {
                a();
            }
            finally
            {
                busy = false;
            }
        }
    }
}
