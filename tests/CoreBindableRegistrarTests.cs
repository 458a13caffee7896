/*
 * Checks that BindableRegistrar builds bindable properties from selector expressions. The name
 * comes from the selected property, or from a static Get method with the "Get" prefix dropped.
 * Default values, coercion and changed callbacks are wired in along the way. Owner declares one
 * property of each form: plain, read-only, attached and attached read-only.
 */
namespace DevExpress.Maui.Core.Tests;

public class CoreBindableRegistrarTests {
    class Owner : BindableObject {
        /// <summary>
        /// Default 5, coercion caps at 10, and the changed callback appends "old&gt;new". Setting
        /// 20 stores 10 and logs "5&gt;10", so the callback sees the coerced value.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableRegistrar.New<Owner>()
            .Create(x => x.Value).WithDefaultValue(5).WithCoerce((o, v) => Math.Min(v, 10))
            .WhenChanged((o, ov, nv) => o.Log += ov + ">" + nv).AsProperty();
        public static readonly BindablePropertyKey LogKey = BindableRegistrar<Owner>.Register(x => x.Log).AsReadOnlyProperty();
        /// <summary>
        /// The changed callback is typed on Label. Setting 3 on a Label writes "0&gt;3" into its
        /// Text, where 0 is the int default since no default is given.
        /// </summary>
        public static readonly BindableProperty LevelProperty = BindableRegistrar<Owner>.Register(x => GetLevel(x))
            .WhenChanged((Label l, int ov, int nv) => l.Text = ov + ">" + nv).AsAttachedProperty();
        public static readonly BindablePropertyKey TagKey = BindableRegistrar<Owner>.Register(x => GetTag(x)).AsAttachedReadOnlyProperty();
        public static int GetLevel(BindableObject x) => (int)x.GetValue(LevelProperty);
        public static string GetTag(BindableObject x) => (string)x.GetValue(TagKey.BindableProperty);
        public int Value { get => (int)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string Log { get; set; } = "";
    }
    [Fact]
    public void PropertyHasDefaultCoerceAndChangedCallback() {
        var o = new Owner();
        Assert.Equal("Value", Owner.ValueProperty.PropertyName);
        Assert.Equal(5, o.Value);
        o.Value = 20;
        Assert.Equal(10, o.Value);
        Assert.Equal("5>10", o.Log);
    }
    [Fact]
    public void ReadOnlyAndAttachedFormsTakeNameFromGetMethod() {
        Assert.Equal("Log", Owner.LogKey.BindableProperty.PropertyName);
        Assert.True(Owner.LogKey.BindableProperty.IsReadOnly);
        var label = new Label();
        label.SetValue(Owner.LevelProperty, 3);
        Assert.Equal("Level", Owner.LevelProperty.PropertyName);
        Assert.Equal("0>3", label.Text);
        Assert.Equal("Tag", Owner.TagKey.BindableProperty.PropertyName);
        Assert.True(Owner.TagKey.BindableProperty.IsReadOnly);
    }
    [Fact]
    public void InvalidSelectorThrows() {
        // A selector that is neither a property access nor a Get method call, such as a ToString
        // call or a constant, throws ArgumentException.
        Assert.Throws<ArgumentException>(() => BindableRegistrar<Owner>.Register(x => x.ToString()));
        Assert.Throws<ArgumentException>(() => BindableRegistrar<Owner>.Register(x => 1));
    }
}
