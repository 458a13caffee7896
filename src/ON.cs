/*
 * Chooses among values for five size classes, either from one given size against four thresholds
 * or from the current display against four width-and-height thresholds. A class with no value set
 * falls back to a neighbouring class that has one.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Picks one of five values (extra small … extra large) by a size and ascending class thresholds,
    /// in device-independent units.
    /// </summary>
    public static class ON {
        public static readonly Size DefaultScreenSmallThreshold = new Size(360, 480);
        public static readonly Size DefaultScreenMediumThreshold = new Size(600, 640);
        public static readonly Size DefaultScreenLargeThreshold = new Size(840, 900);
        public static readonly Size DefaultScreenExtraLargeThreshold = new Size(1200, 1200);
        public static bool iOS => DeviceInfo.Platform == DevicePlatform.iOS;
        public static object ScreenSizeCore(double size, object fallback, object extraSmall, object small, object medium, object large, object extraLarge, double smallThreshold, double mediumThreshold, double largeThreshold, double extraLargeThreshold) {
            // Thresholds are tested from largest down, so they must ascend. For example, size 700
            // with thresholds 360, 600, 840 and 1200 gives class 2, medium.
            int sizeClass = size >= extraLargeThreshold ? 4 : size >= largeThreshold ? 3 : size >= mediumThreshold ? 2 : size >= smallThreshold ? 1 : 0;
            return Pick(sizeClass, fallback, extraSmall, small, medium, large, extraLarge);
        }
        public static object DisplaySize(object extraSmall, object small, object medium, object large, object extraLarge, Size smallThreshold, Size mediumThreshold, Size largeThreshold, Size extraLargeThreshold) {
            double width = DisplayHelper.CurrentScreenWidth;
            double height = DisplayHelper.CurrentScreenHeight;
            // A display reaches a class only when both sides meet it: 700 × 500 passes small (360
            // × 480) but not medium, since 500 < 640.
            bool Reaches(Size threshold) => width >= threshold.Width && height >= threshold.Height;
            int sizeClass = Reaches(extraLargeThreshold) ? 4 : Reaches(largeThreshold) ? 3 : Reaches(mediumThreshold) ? 2 : Reaches(smallThreshold) ? 1 : 0;
            // When no class has a value, the result is UnsetValue, whereas ScreenSizeCore returns
            // its own fallback.
            return Pick(sizeClass, BindableProperty.UnsetValue, extraSmall, small, medium, large, extraLarge);
        }
        static object Pick(int sizeClass, object fallback, params object[] values) {
            // An unset class gives way to the nearest smaller class set, then to the nearest larger one.
            for(int i = sizeClass; i >= 0; i--)
                if(values[i] != BindableProperty.UnsetValue)
                    return values[i];
            // For example, class 2 with only extraSmall and large set returns extraSmall, since
            // smaller classes are tried before larger ones.
            for(int i = sizeClass + 1; i < values.Length; i++)
                if(values[i] != BindableProperty.UnsetValue)
                    return values[i];
            return fallback;
        }
    }
}
