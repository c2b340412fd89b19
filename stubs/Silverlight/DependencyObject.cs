// Stands in for Silverlight's property system (System.Windows): only what the project uses.
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
    /// <summary>
    /// Has no Pixel member, unlike Silverlight's GridUnitType, so a GridLength here is only Auto or
    /// Star.
    /// </summary>
    public enum GridUnitType { Auto, Star }
    /// <summary>
    /// Both alignments lack Stretch, which is Silverlight's default, so an unset alignment reads
    /// Left or Top here.
    /// </summary>
    public enum HorizontalAlignment { Left, Center, Right }
    public enum VerticalAlignment { Top, Center, Bottom }
    public enum Visibility { Visible, Collapsed }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, Object> values = new();
        // Bindings listen here; they run before the property's own callback.
        internal event Action<DependencyProperty> Changed;

        public Object GetValue(DependencyProperty dp) => values.TryGetValue(dp, out var value) ? value : dp.Metadata.DefaultValue;

        public void SetValue(DependencyProperty dp, Object value)
        {
            value = Coerce(dp, value);
            var old = GetValue(dp);
            if (Equals(old, value))
                return;
            values[dp] = value;
            Changed?.Invoke(dp);
            dp.Metadata.Callback?.Invoke(this, new DependencyPropertyChangedEventArgs { OldValue = old, NewValue = value });
        }

        internal virtual Object Coerce(DependencyProperty dp, Object value) => value;

        internal static DependencyProperty Register<TOwner>(String name, Object defaultValue, PropertyChangedCallback callback = null) =>
            DependencyProperty.Register(name, defaultValue.GetType(), typeof(TOwner), new PropertyMetadata(defaultValue, callback));
    }

    public class DependencyProperty
    {
        private static readonly Dictionary<(Type, String), DependencyProperty> registered = new();
        internal Type PropertyType;
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(String name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
            registered[(ownerType, name)] = new DependencyProperty { PropertyType = propertyType, Metadata = typeMetadata };

        // The property of that name on the type or its bases, private ones included.
        internal static DependencyProperty Find(Type type, String name)
        {
            DependencyProperty dp = null;
            for (; type != null && dp == null; type = type.BaseType)
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                registered.TryGetValue((type, name), out dp);
            }
            return dp;
        }

        // A XAML string or bound value as the property's type; a GridLength is "Auto", "*" or "0.5*".
        internal static Object Convert(Object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value.ToString());
            if (type != typeof(GridLength))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (value is "Auto")
                return new GridLength(1, GridUnitType.Auto);
            return new GridLength(value is "*" ? 1 : Double.Parse(((String)value).TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
        }
    }

    public class PropertyMetadata(Object defaultValue, PropertyChangedCallback propertyChangedCallback = null)
    {
        internal readonly Object DefaultValue = defaultValue;
        internal readonly PropertyChangedCallback Callback = propertyChangedCallback;
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public Object OldValue { get; internal set; }
        public Object NewValue { get; internal set; }
    }

    public class RoutedPropertyChangedEventArgs<T> : EventArgs
    {
        public T OldValue { get; internal set; }
        public T NewValue { get; internal set; }
    }

    public struct GridLength(Double value, GridUnitType type)
    {
        // Silverlight throws on a negative, infinite or NaN length.
        public Double Value { get; } = value >= 0 && Double.IsFinite(value) ? value : throw new ArgumentException("value");
        public GridUnitType GridUnitType { get; } = type;
    }
}
