/*
 * Tests the platform theme manager against a simulated Android device. Each test resolves the
 * manager from the test app's services and launches an Activity so there is a window to inspect.
 * It then changes ThemeManager settings or the manager's SystemBarBehavior and checks the window's
 * bar colors and SystemUiFlags. ThemeManager settings are static and shared between tests, so each
 * test resets what it changed in a finally block. The Device collection keeps these tests from
 * running in parallel with others that drive the same device.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.StandIn;
using Android.Views;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using Xunit;

namespace DevExpress.Maui.Core.Tests {
    [Collection("Device")]
    public class PlatformThemeManagerTests {
        /// <summary>
        /// Resolves the one registered manager and launches a new Activity on the device, so the
        /// tests can then read CurrentActivity and its Window.
        /// </summary>
        static PlatformThemeManager Manager() {
            var manager = (PlatformThemeManager)TestApp.GetService<IPlatformThemeManager>();
            AndroidDevice.Launch(new Activity(), null, null, 0, null);
            return manager;
        }
        [Fact]
        public void UpdateSystemBars() {
            var manager = Manager();
            var window = manager.CurrentActivity.Window;
            var app = Microsoft.Maui.Controls.Application.Current;
            var theme = ThemeManager.Theme;
            try {
                // Fullscreen is set first to show that the manager only adds or removes the
                // light-bar flags and keeps any other flag already on the DecorView.
                window.DecorView.SystemUiFlags = SystemUiFlags.Fullscreen;
                ThemeManager.AndroidStatusBarBackground = Colors.Yellow;
                ThemeManager.AndroidNavigationBarBackground = Colors.Green;
                ThemeManager.StatusBarForeground = AppTheme.Dark;
                app.UserAppTheme = AppTheme.Light;
                // The behavior's status bar color and foreground override the global values, so
                // the status bar is red. The behavior leaves the navigation color unset, so that
                // bar falls back to the global green. Both light flags are expected while the app
                // theme is Light.
                manager.CurrentSystemBarBehavior = new SystemBarBehavior { AndroidStatusBarBackground = Colors.Red, StatusBarForeground = AppTheme.Light };
                Assert.Equal(Colors.Red.ToPlatform(), window.StatusBarColor);
                Assert.Equal(Colors.Green.ToPlatform(), window.NavigationBarColor);
                Assert.Equal(SystemUiFlags.Fullscreen | SystemUiFlags.LightStatusBar | SystemUiFlags.LightNavigationBar, window.DecorView.SystemUiFlags);

                // With ApplyThemeToSystemBars on and no explicit navigation color, the bar takes
                // the theme's blue.
                ThemeManager.Theme = new Theme(new ColorScheme(Colors.Blue));
                ThemeManager.ApplyThemeToSystemBars = true;
                ThemeManager.AndroidNavigationBarBackground = null;
                Assert.Equal(Colors.Blue.ToPlatform(), window.NavigationBarColor);
                // Turning the option off and restoring the old theme leaves the blue in place, so
                // disabling does not repaint the bar.
                ThemeManager.ApplyThemeToSystemBars = false;
                ThemeManager.Theme = theme;
                Assert.Equal(Colors.Blue.ToPlatform(), window.NavigationBarColor);

                app.UserAppTheme = AppTheme.Dark;
                // Changing UserAppTheme alone is not expected to refresh the bars, so
                // UpdateSystemBars is called. Under Dark the LightNavigationBar flag is dropped,
                // while the behavior still keeps LightStatusBar.
                manager.UpdateSystemBars();
                Assert.Equal(SystemUiFlags.Fullscreen | SystemUiFlags.LightStatusBar, window.DecorView.SystemUiFlags);
                ThemeManager.StatusBarForeground = AppTheme.Unspecified;
                // With the global foreground Unspecified and no behavior, the last light flag goes
                // and only Fullscreen is left.
                manager.CurrentSystemBarBehavior = null;
                Assert.Equal(SystemUiFlags.Fullscreen, window.DecorView.SystemUiFlags);
            } finally {
                manager.CurrentSystemBarBehavior = null;
                app.UserAppTheme = AppTheme.Unspecified;
            }
            // A manager created here has no activity, and UpdateSystemBars must still return
            // without throwing.
            new PlatformThemeManager().UpdateSystemBars();
        }
        [Fact]
        public void SettingsMadeBeforeAnActivityReachItsWindow() {
            var manager = Manager();
            // The only activity is finished on the main thread before the colors are set, so the
            // colors must reach the activity launched by the next Manager call.
            AndroidDevice.RunOnMainThread(() => { manager.CurrentActivity.Finish(); return 0; });
            try {
                ThemeManager.AndroidStatusBarBackground = Color.FromArgb("#3366CC");
                ThemeManager.AndroidNavigationBarBackground = Color.FromArgb("#C8E6C9");
                var window = Manager().CurrentActivity.Window;
                Assert.Equal(Color.FromArgb("#3366CC").ToPlatform(), window.StatusBarColor);
                Assert.Equal(Color.FromArgb("#C8E6C9").ToPlatform(), window.NavigationBarColor);
            } finally {
                ThemeManager.AndroidStatusBarBackground = null;
                ThemeManager.AndroidNavigationBarBackground = null;
            }
        }
        [Fact]
        public async Task RecreatedActivityKeepsTheBarsAndAnAsyncActivityDoesNotTakeThem() {
            var manager = Manager();
            var old = manager.CurrentActivity;
            try {
                ThemeManager.AndroidStatusBarBackground = Colors.Orange;
                // Recreate returns a new instance, which must become CurrentActivity and keep the
                // orange status bar.
                var recreated = AndroidDevice.RunOnMainThread(() => AndroidDevice.Recreate(old));
                Assert.Same(recreated, manager.CurrentActivity);
                Assert.Equal(Colors.Orange.ToPlatform(), recreated.Window.StatusBarColor);
                // The save dialog is awaited with a five-second limit, so the test fails rather
                // than hangs. The purple set afterwards must reach the recreated window and not
                // the old one.
                await TestApp.GetService<IDXSaveFileDialogService>().SaveAsync(new MemoryStream(new byte[] { 1 }), "bars.txt", null).WaitAsync(TimeSpan.FromSeconds(5));
                ThemeManager.AndroidStatusBarBackground = Colors.Purple;
                Assert.Equal(Colors.Purple.ToPlatform(), recreated.Window.StatusBarColor);
                Assert.NotEqual(Colors.Purple.ToPlatform(), old.Window.StatusBarColor);
            } finally {
                ThemeManager.AndroidStatusBarBackground = null;
            }
        }
        [Fact]
        public void ThemedBarsWithoutASetThemeGetTheDefaultSurface() {
            var window = Manager().CurrentActivity.Window;
            try {
                ThemeManager.AndroidNavigationBarBackground = null;
                ThemeManager.ApplyThemeToSystemBars = true;
                // No theme is set here, so the themed navigation bar gets white.
                Assert.Equal(Colors.White.ToPlatform(), window.NavigationBarColor);
            } finally {
                ThemeManager.ApplyThemeToSystemBars = false;
            }
        }
        [Fact]
        public void SeedColor() {
            var manager = Manager();
            var first = manager.CurrentActivity;
            int raised = 0;
            EventHandler handler = (s, e) => raised++;
            try {
                // On Android R, which is below S, no system seed color is read, so SystemSeedColor
                // stays null after a launch.
                Build.VERSION.SdkInt = BuildVersionCodes.R;
                Manager();
                Assert.Null(manager.SystemSeedColor);
                Build.VERSION.SdkInt = BuildVersionCodes.S;
                // From S onward a launch reads the palette. The event fires once, and the seed
                // equals the HCT model of the third palette argument. Launching again with the
                // same palette raises no second event, and CurrentActivity stays the first
                // activity.
                AndroidDevice.SetPalette(0xFF808080, 0xFF0000FF, 0x80FF0000, 0xFF808080, 0xFF0000FF, 0xFFFF0000, 0xFFFFFFFF, 0xFF000000);
                manager.SeedColorChanged += handler;
                Manager();
                Assert.Equal(1, raised);
                Assert.True(manager.SystemSeedColor == new HCTColorModel(0x80FF0000));
                Manager();
                Assert.Equal(1, raised);
                Assert.Same(first, manager.CurrentActivity);
            } finally {
                manager.SeedColorChanged -= handler;
                // SdkInt is device-wide state, so later tests get it back at UpsideDownCake.
                Build.VERSION.SdkInt = BuildVersionCodes.UpsideDownCake;
            }
        }
        [Fact]
        public void HCTChroma() {
            // Chroma is compared to two decimal places.
            Assert.Equal(113.36, new HCTColorModel(0xFFFF0000).Chroma, 2);
            Assert.Equal(87.23, new HCTColorModel(0xFF0000FF).Chroma, 2);
            Assert.Equal(1.90, new HCTColorModel(0xFF808080).Chroma, 2);
        }
    }
}
