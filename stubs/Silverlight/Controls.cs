// Stands in for Silverlight's elements and controls: values only, no layout or drawing pass.
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows
{
    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = Register<UIElement>("Visibility", Visibility.Visible);

        /// <summary>
        /// Read-only here, unlike Silverlight, where Visibility also has a setter; it changes only
        /// through SetValue or a binding.
        /// </summary>
        public Visibility Visibility => (Visibility)GetValue(VisibilityProperty);
        public Boolean IsHitTestVisible { get; set; } = true;
    }

    public class FrameworkElement : UIElement
    {
        // The names of the view that this element loaded.
        internal readonly Dictionary<String, Object> NameScope = new();

        public String Name { get; set; }
        /// <summary>
        /// Width and Height default to 0 here, unlike Silverlight's NaN, which means the size comes
        /// from layout.
        /// </summary>
        public Double Width { get; set; }
        public Double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public ResourceDictionary Resources { get; } = new();

        public Object FindName(String name) => NameScope.TryGetValue(name, out var found) ? found : null;
    }

    public class ResourceDictionary : Dictionary<Object, Object> { }
}

namespace System.Windows.Controls
{
    public enum Orientation { Horizontal, Vertical }

    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new();
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = Register<Grid>("Row", 0);
        public static readonly DependencyProperty ColumnProperty = Register<Grid>("Column", 0);
        public static readonly DependencyProperty RowSpanProperty = Register<Grid>("RowSpan", 1);
        public static readonly DependencyProperty ColumnSpanProperty = Register<Grid>("ColumnSpan", 1);

        public List<ColumnDefinition> ColumnDefinitions { get; } = new();
        public List<RowDefinition> RowDefinitions { get; } = new();
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public String Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Slider : FrameworkElement
    {
        public static readonly DependencyProperty ValueProperty = Register<Slider>("Value", 0.0, OnValueChanged);
        public static readonly DependencyProperty MinimumProperty = Register<Slider>("Minimum", 0.0);
        public static readonly DependencyProperty MaximumProperty = Register<Slider>("Maximum", 10.0);
        public static readonly DependencyProperty OrientationProperty = Register<Slider>("Orientation", Orientation.Horizontal);
        public static readonly DependencyProperty IsDirectionReversedProperty = Register<Slider>("IsDirectionReversed", false);

        public event EventHandler<RoutedPropertyChangedEventArgs<Double>> ValueChanged;

        public Double Value
        {
            get { return (Double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        /// <summary>
        /// Minimum and Maximum are read-only here, unlike Silverlight's settable properties; they
        /// change only through SetValue, as the XAML loader does.
        /// </summary>
        public Double Minimum => (Double)GetValue(MinimumProperty);
        public Double Maximum => (Double)GetValue(MaximumProperty);

        // Value stays within Minimum..Maximum.
        internal override Object Coerce(DependencyProperty dp, Object value) => dp == ValueProperty ? Math.Min(Math.Max((Double)value, Minimum), Maximum) : value;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (Slider)d;
            slider.ValueChanged?.Invoke(slider, new RoutedPropertyChangedEventArgs<Double> { OldValue = (Double)e.OldValue, NewValue = (Double)e.NewValue });
        }
    }
}
