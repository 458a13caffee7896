/*
 * XAML markup extension that converts up to five size-tier values to the type of the property it
 * targets. It passes them, with four Size thresholds, to ON.DisplaySize and returns that result
 * once, when the value is provided. The target type comes from a Setter's property, a
 * BindableProperty or a plain PropertyInfo.
 */
using System;
using System.Globalization;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal;
public class OnDisplaySizeExtension : IMarkupExtension {
    public Size ExtraLargeThreshold { get; set; } = ON.DefaultScreenExtraLargeThreshold;
    public Size LargeThreshold { get; set; } = ON.DefaultScreenLargeThreshold;
    public Size MediumThreshold { get; set; } = ON.DefaultScreenMediumThreshold;
    public Size SmallThreshold { get; set; } = ON.DefaultScreenSmallThreshold;
    static object Unset => BindableProperty.UnsetValue;
    public object ExtraLarge { get; set; } = Unset;
    public object Large { get; set; } = Unset;
    public object Medium { get; set; } = Unset;
    public object Small { get; set; } = Unset;
    public object ExtraSmall { get; set; } = Unset;
    public IValueConverter Converter { get; set; }
    public object ConverterParameter { get; set; }
    public object ProvideValue(IServiceProvider serviceProvider) {
        IProvideValueTarget pvt = serviceProvider?.GetService<IProvideValueTarget>();
        if(pvt == null)
            throw new ArgumentException();
        BindableProperty prop;
        PropertyInfo propInfo = null;
        // In a style Setter the provide-value target is the Setter itself, so the property type
        // has to come from Setter.Property rather than from TargetProperty.
        if(pvt.TargetObject is Setter setter) {
            prop = setter.Property;
        }
        else {
            prop = pvt.TargetProperty as BindableProperty;
            propInfo = pvt.TargetProperty as PropertyInfo;
        }
        // Throws when the target is neither a bindable nor a CLR property, because the values
        // can't be converted without a type.
        Type type = prop?.ReturnType ?? propInfo?.PropertyType ?? throw new InvalidOperationException("Cannot determine property type.");
        object el = Convert(ExtraLarge, type, Converter, ConverterParameter);
        object l = Convert(Large, type, Converter, ConverterParameter);
        object m = Convert(Medium, type, Converter, ConverterParameter);
        object s = Convert(Small, type, Converter, ConverterParameter);
        object es = Convert(ExtraSmall, type, Converter, ConverterParameter);
        return ON.DisplaySize(es, s, m, l, el, SmallThreshold, MediumThreshold, LargeThreshold, ExtraLargeThreshold);
    }
    /// <summary>
    /// Shared with OnScreenSizeExtensionBase. Unset passes through untouched. A converter, when one
    /// is given, does the whole conversion with the current UI culture. Otherwise a failed XAML
    /// type conversion, signalled by a non-null exception, yields Unset instead of throwing.
    /// </summary>
    static internal object Convert(object value, Type targetType, IValueConverter converter, object converterParameter) {
        if(value == Unset)
            return Unset;
        if(converter != null)
            return converter.Convert(value, targetType, converterParameter, CultureInfo.CurrentUICulture);
        return (ConvertHelper.ConvertToXamlType(value, targetType, out Exception ex), ex) switch {
            (var v, null) => v,
            _ => Unset,
        };
    }
}
