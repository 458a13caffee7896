using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.StandIn;
using DevExpress.Android.Core;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    public class AndroidPlatformTests {
        static int Px(double dip) => (int)(dip * Resources.System.DisplayMetrics.Density);

        [Fact]
        public async Task ThreadUtilsRunInlineOnMainLooperAndDispatchOtherwise() {
            var service = TestApp.GetService<IPlatformThreadUtilsService>();
            if(Application.Current == null)
                TestApp.GetService<IApplication>();
            Assert.False(ThreadUtils.IsMainThread || service.IsMainThread);
            // On the main thread RunSafe must run the action at once, since ran is read straight
            // after the call.
            Assert.Equal((true, true, true), AndroidDevice.RunOnMainThread(() => {
                var ran = false;
                ThreadUtils.RunSafe(() => ran = true);
                return (ThreadUtils.IsMainThread, service.IsMainThread, ran);
            }));
            var onMain = new TaskCompletionSource<bool>();
            // From a background thread RunSafe must dispatch to the main thread; the five-second
            // wait makes a lost dispatch fail the test rather than hang it.
            ThreadUtils.RunSafe(() => onMain.SetResult(ThreadUtils.IsMainThread));
            Assert.True(await onMain.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }
        [Fact]
        public void DimensionsFollowDisplayDensityAndClampInfinity() {
            _ = TestApp.App;
            Assert.Equal(Px(10.5), DimensonsConverter.DipToPx(10.5));
            Assert.Equal(Px(10.5), 10.5.ToNative(new Context()));
            // Infinity has no pixel value, so it must map to int.MaxValue.
            Assert.Equal(int.MaxValue, double.PositiveInfinity.ToNative(new Context()));
        }
        [Fact]
        public void SystemColorsAreEmptyButHotTrack() {
            Assert.Equal(Colors.Blue, DXSystemColors.HotTrack);
            Assert.All(typeof(DXSystemColors).GetProperties().Where(x => x.Name != nameof(DXSystemColors.HotTrack)), x => Assert.Null(x.GetValue(null)));
        }

        class Element : ContentView, IDXViewController {
            public event EventHandler<DXViewInvalidateEventArgs> InvalidateView;
            public void Invalidate(bool isThemeChanged) => InvalidateView?.Invoke(this, new DXViewInvalidateEventArgs(isThemeChanged));
        }
        /// <summary>
        /// Records the control that Setup sees and the theme flag at each UpdateAll, so the test
        /// can check both the order of calls and the state.
        /// </summary>
        class Wrapper : DXViewWrapper<Element, DXNativeView> {
            public DXNativeView SetupControl;
            public readonly List<bool> ThemeFlags = new List<bool>();
            public bool ThemeFlag => IsUpdateOnThemeChanged;
            public override DXNativeView CreateNativeView() => new DXNativeView(Context);
            public override void Setup() => SetupControl = Control;
            public override void UpdateAll() {
                ThemeFlags.Add(IsUpdateOnThemeChanged);
                base.UpdateAll();
            }
        }
        [Fact]
        public void ViewWrapperUpdatesMaximumSizeWhileConnected() {
            _ = TestApp.App;
            var element = new Element { MaximumWidthRequest = 100, MaximumHeightRequest = 40 };
            var wrapper = new Wrapper();
            wrapper.Initialize(element, new Context());
            Assert.Same(wrapper.Control, wrapper.SetupControl);
            // Before Connect an invalidation must leave the native view alone, so its maximum
            // width stays at int.MaxValue.
            element.Invalidate(false);
            Assert.Equal(int.MaxValue, wrapper.Control.MaximumWidth);
            wrapper.Connect();
            element.Invalidate(true);
            // After Connect a theme-change invalidation applies both maximum sizes in pixels.
            // UpdateAll runs exactly once with the theme flag set, and the flag is cleared again
            // afterwards.
            Assert.Equal((Px(100), Px(40)), (wrapper.Control.MaximumWidth, wrapper.Control.MaximumHeight));
            Assert.Equal(new[] { true }, wrapper.ThemeFlags);
            Assert.False(wrapper.ThemeFlag);
            wrapper.Disconnect();
            element.MaximumWidthRequest = 50;
            element.Invalidate(false);
            // After Disconnect the new request of 50 is ignored, and the width stays at Px(100).
            Assert.Equal(Px(100), wrapper.Control.MaximumWidth);
        }

        class FontHandler : ElementHandler<IElement, object> {
            public FontHandler() : base(new PropertyMapper<IElement, FontHandler>()) { }
            protected override object CreatePlatformElement() => new object();
        }
        [Fact]
        public void TypefaceComesFromElementsFontManager() {
            var handler = new FontHandler();
            handler.SetMauiContext(new MauiContext(TestApp.App.Services));
            var span = new Span { Handler = handler };
            var font = Microsoft.Maui.Font.OfSize("serif", 12, FontWeight.Bold, FontSlant.Italic);
            // Assert.Same requires the very instance that the font manager returns, not an equal
            // copy.
            Assert.Same(font.ToTypeface(TestApp.GetService<IFontManager>()), font.ConvertToTypeface(span));
        }
    }
}
