/*
 * XAML markup extension whose result follows the current screen size and is recomputed whenever
 * the main display info changes. ProvideValue converts the five tier values once to the target
 * property type, stores them in fields with the target and subscribes to
 * DisplayHelper.MainDisplayInfoChanged. For a direct property it returns the value and later
 * writes updates into the target, which it holds weakly. Inside a Setter it returns a OneWay
 * Binding to a private BindingSource and updates that source's Value instead. Subclasses supply
 * the thresholds and the measured screen dimension.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using System;
using System.ComponentModel;
using System.Reflection;
namespace DevExpress.Maui.Core.Internal;
public abstract class OnScreenSizeExtensionBase : IMarkupExtension {
    public abstract double ExtraLargeThreshold { get; set; }
    public abstract double LargeThreshold { get; set; }
    public abstract double MediumThreshold { get; set; }
    public abstract double SmallThreshold { get; set; }
    public object ExtraLarge { get; set; } = Unset;
    public object Large { get; set; } = Unset;
    public object Medium { get; set; } = Unset;
    public object Small { get; set; } = Unset;
    public object ExtraSmall { get; set; } = Unset;
    protected abstract double GetCurrentScreenSize();
    static object Unset => BindableProperty.UnsetValue;
    public IValueConverter Converter { get; set; }
    public object ConverterParameter { get; set; }
    public object ProvideValue(IServiceProvider serviceProvider) {
        IProvideValueTarget pvt = serviceProvider?.GetService<IProvideValueTarget>();
        if (pvt == null)
            throw new ArgumentException();
        object targetObject = pvt.TargetObject;
        if (targetObject is Setter setter) {
            prop = setter.Property;
        }
        else {
            // A failed pattern match leaves setter unassigned for the compiler, so it is set to
            // null here so that it can be tested below.
            setter = null;
            // Held weakly so that this extension, which the display event references, does not
            // keep the target alive.
            targetRef = new WeakReference(targetObject);
            prop = pvt.TargetProperty as BindableProperty;
            propInfo = pvt.TargetProperty as PropertyInfo;
        }
        Type type = prop?.ReturnType ?? propInfo?.PropertyType ?? throw new InvalidOperationException("Cannot determine property type.");
        el = OnDisplaySizeExtension.Convert(ExtraLarge, type, Converter, ConverterParameter);
        l = OnDisplaySizeExtension.Convert(Large, type, Converter, ConverterParameter);
        m = OnDisplaySizeExtension.Convert(Medium, type, Converter, ConverterParameter);
        s = OnDisplaySizeExtension.Convert(Small, type, Converter, ConverterParameter);
        es = OnDisplaySizeExtension.Convert(ExtraSmall, type, Converter, ConverterParameter);
        DisplayHelper.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
        if (setter != null) {
            var bindingSource = new BindingSource();
            bindingSource.Value = GetValue();
            // Only the Binding's Source keeps the BindingSource alive. This weak reference lets
            // the handler write to it while the binding exists.
            bindingSourceRef = new WeakReference(bindingSource);
            return new Binding() { Mode = BindingMode.OneWay, Path = nameof(bindingSource.Value), Source = bindingSource };
        }
        return GetValue();
    }
    object el;
    object l;
    object m;
    object s;
    object es;
    BindableProperty prop;
    PropertyInfo propInfo;
    WeakReference targetRef;
    WeakReference bindingSourceRef;
    void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e) {
        var target = targetRef?.Target;
        var bs = (BindingSource)bindingSourceRef?.Target;
        // When both the target and the binding source have been collected, the handler
        // unsubscribes itself and stops firing.
        if (target == null && bs == null) {
            DisplayHelper.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
            return;
        }
        var v = GetValue();
        SetValue(target ?? bs, v);
    }
    /// <summary>
    /// A BindingSource update reaches the Setter's target through the binding. A bindable target is
    /// set on its own dispatcher. A CLR property is set by reflection on the calling thread.
    /// </summary>
    void SetValue(object target, object value) {
        if (target is BindingSource bs) {
            bs.Value = value;
        }
        else if (prop != null) {
            BindableObject bindableObject = (BindableObject)target;
            bindableObject.Dispatcher.DispatchIfRequered(() => bindableObject.SetValue(prop, value));
        }
        else if (propInfo != null) {
            propInfo.SetValue(target, value);
        }
    }
    object GetValue() => ON.ScreenSizeCore(GetCurrentScreenSize(), Unset, es, s, m, l, el, SmallThreshold, MediumThreshold, LargeThreshold, ExtraLargeThreshold);
    class BindingSource : INotifyPropertyChanged {
        object value;
        public object Value {
            get => value;
            // PropertyChanged is raised from the callback passed to SetPropertyHelper.Set, and one
            // cached event args instance is reused each time.
            set => SetPropertyHelper.Set(ref this.value, value, () => {
                PropertyChanged?.Invoke(this, ValueChangedArgs);
            });
        }
        public event PropertyChangedEventHandler PropertyChanged;
        static readonly PropertyChangedEventArgs ValueChangedArgs = new PropertyChangedEventArgs(nameof(Value));
    }
}
