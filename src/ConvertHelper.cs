/*
 * Converts a value given in markup into an instance of a target type. Values that are null or
 * already of that type pass through unchanged. Otherwise strings are tried as enum names, then
 * through the type's TypeConverter, and last any IConvertible value goes through
 * Convert.ChangeType with the invariant culture. The first path that applies decides the result.
 */
using System;
using System.ComponentModel;
using System.Globalization;
namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Converts a markup value to a property's type as XAML does, returning the failure instead of
    /// throwing it.
    /// </summary>
    public static class ConvertHelper {
        public static object ConvertToXamlType(object value, Type targetType, out Exception exception) {
            exception = null;
            if(value == null || targetType.IsInstanceOfType(value))
                return value;
            // A nullable target converts to its underlying type, so "5" for int? is handled
            // exactly as for int.
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            try {
                if(value is string str) {
                    // Enum.Parse is case-sensitive here, and it also accepts numeric strings and
                    // comma-separated flag names.
                    if(type.IsEnum)
                        return Enum.Parse(type, str);
                    TypeConverter converter = TypeDescriptor.GetConverter(type);
                    if(converter.CanConvertFrom(typeof(string)))
                        return converter.ConvertFromInvariantString(str);
                }
                if(value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                    return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            } catch(Exception e) {
                exception = e;
                return null;
            }
            // Reached when no path applied, for example a string for a type whose converter cannot
            // read strings and that is not IConvertible.
            exception = new InvalidCastException($"Cannot convert '{value}' to {targetType}.");
            return null;
        }
    }
}
