/*
 * Tests the markup extensions that choose a value by display size in dp, on a simulated display
 * that each test resizes. The constructor starts the test app and records the original display so
 * that Dispose can restore it after every test. Helpers build the service provider a XAML parser
 * would pass in, for either an object and its property or a Setter. Tests that resize the display
 * while a label is live call Flush before reading the updated text.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.StandIn;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    [Collection("Device")]
    public class ScreenSizeTests : IDisposable {
        readonly DisplayInfo display;
        public ScreenSizeTests() {
            _ = TestApp.App;
            display = DeviceDisplay.Current.MainDisplayInfo;
        }
        public void Dispose() => AndroidDevice.SetDisplay((int)display.Width, (int)display.Height, (float)display.Density);

        /// <summary>
        /// Answers only IProvideValueTarget requests and returns null for any other service type.
        /// </summary>
        class Target : IServiceProvider, IProvideValueTarget {
            public object TargetObject { get; set; }
            public object TargetProperty { get; set; }
            public object GetService(Type type) => type == typeof(IProvideValueTarget) ? this : null;
        }
        static Target P(object obj, object prop) => new Target { TargetObject = obj, TargetProperty = prop };
        /// <summary>
        /// A Setter target is passed with a null TargetProperty, so the extension must take the
        /// property from the Setter itself.
        /// </summary>
        static Setter S(BindableProperty p) => new Setter { Property = p };
        class Up : IValueConverter {
            /// <summary>
            /// Upper-cases the value and appends the parameter, so "a" with "!" becomes "A!".
            /// </summary>
            public object Convert(object v, Type t, object p, CultureInfo c) => ((string)v).ToUpper() + p;
            public object ConvertBack(object v, Type t, object p, CultureInfo c) => throw new NotSupportedException();
        }
        // Lets the main looper run what was dispatched to it.
        static void Flush() => Assert.True(Task.Run(() => AndroidDevice.RunOnMainThread(() => 0)).Wait(2000));

        [Fact]
        public void OnDisplaySize() {
            AndroidDevice.SetDisplay(2000, 2800, 2); // 1000x1400 dp: Large, held back by the width
            var e = new OnDisplaySizeExtension { Medium = "Red", Large = "#00FF00", ExtraLarge = "Blue" };
            Assert.Equal(Colors.Lime, e.ProvideValue(P(new Label(), Label.TextColorProperty)));
            AndroidDevice.SetDisplay(2600, 2000, 2); // 1300x1000 dp: Large, held back by the height
            Assert.Equal(Colors.Lime, e.ProvideValue(P(S(Label.TextColorProperty), null)));
            // V converts a Large string to the target property's type. Margin is passed as a
            // reflected PropertyInfo rather than as a BindableProperty.
            object V(object v, object prop) => new OnDisplaySizeExtension { Large = v }.ProvideValue(P(new Label(), prop));
            Assert.Equal(new Thickness(2, 3), V("2,3", typeof(View).GetProperty("Margin")));
            Assert.Equal(FontAttributes.Bold, V("Bold", Label.FontAttributesProperty));
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so getting 1.5 from "1.5" shows the
            // conversion does not use the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try {
                Assert.Equal(1.5, V("1.5", Label.FontSizeProperty));
            } finally {
                CultureInfo.CurrentCulture = culture;
            }
            // A string that cannot be parsed yields UnsetValue instead of an exception.
            Assert.Same(BindableProperty.UnsetValue, V("x", Label.FontSizeProperty));
            e = new OnDisplaySizeExtension { Small = "a", Converter = new Up(), ConverterParameter = "!" };
            Assert.Equal("A!", e.ProvideValue(P(new Label(), Label.TextProperty)));
            // A null provider throws ArgumentException. A target with neither a BindableProperty
            // nor a Setter throws InvalidOperationException.
            Assert.Throws<ArgumentException>(() => e.ProvideValue(null));
            Assert.Throws<InvalidOperationException>(() => e.ProvideValue(P(new Label(), null)));
        }

        [Fact]
        public void OnScreenWidth() {
            // At 700 dp both extensions give Medium. At 1300 dp the label gets Large, and the
            // styled one, which has no Large value, gets ExtraLarge.
            AndroidDevice.SetDisplay(700, 3000, 1);
            var label = new Label();
            label.Text = (string)new OnScreenWidthExtension { Small = "s", Medium = "m", Large = "l" }.ProvideValue(P(label, Label.TextProperty));
            var styled = new Label();
            // For a Setter target the extension returns a Binding instead of a value, so the
            // styled label can follow later resizes.
            styled.SetBinding(Label.TextProperty, (Binding)new OnScreenWidthExtension { Medium = "m", ExtraLarge = "xl" }.ProvideValue(P(S(Label.TextProperty), null)));
            Assert.Equal("m", label.Text);
            Assert.Equal("m", styled.Text);
            bool onMain = false;
            // Records whether the text change was raised on the main thread.
            label.PropertyChanged += (s, a) => onMain = !label.Dispatcher.IsDispatchRequired;
            AndroidDevice.SetDisplay(1300, 3000, 1);
            Flush();
            Assert.Equal("l", label.Text);
            Assert.True(onMain);
            Assert.Equal("xl", styled.Text);
        }

        [Fact]
        public void OnScreenHeight() {
            // Height is resolved the same way as width: 700 dp gives Medium and 1000 dp gives
            // Large.
            AndroidDevice.SetDisplay(3000, 700, 1);
            var label = new Label();
            label.Text = (string)new OnScreenHeightExtension { Medium = "m", Large = "l" }.ProvideValue(P(label, Label.TextProperty));
            Assert.Equal("m", label.Text);
            AndroidDevice.SetDisplay(3000, 1000, 1);
            Flush();
            Assert.Equal("l", label.Text);
        }

        [Fact]
        public void ScreenSizeCore() {
            object U = BindableProperty.UnsetValue;
            // C passes the size, the default "f", five values from extra small to extra large, and
            // then 1, 2, 3 and 4.
            object C(double size, params object[] v) => ON.ScreenSizeCore(size, "f", v[0], v[1], v[2], v[3], v[4], 1, 2, 3, 4);
            Assert.Equal("m", C(2, "xs", "s", "m", "l", "xl"));
            // The cases expect an unset value to fall back to the nearest smaller one that is set,
            // so 3.5 skips two unset values and gives "s". With nothing smaller set, the nearest
            // larger one is used, so 0.5 gives "l". "f" is returned only when all five are unset.
            Assert.Equal("s", C(3.5, "xs", "s", U, U, "xl"));
            Assert.Equal("xs", C(0.5, "xs", U, U, U, "xl"));
            Assert.Equal("l", C(0.5, U, U, U, "l", "xl"));
            Assert.Equal("f", C(9, U, U, U, U, U));
        }
    }
}
