// Stand-in for the Android-only members of MAUI that the library calls and MAUI's portable build
// lacks: extension members on MAUI's own types, and the activity state manager, which the portable
// build doesn't have at all.
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.StandIn;

namespace Microsoft.Maui.Platform {
    public static class AndroidPlatformExtensions {
        extension(Microsoft.Maui.Graphics.Color color) {
            public Android.Graphics.Color ToPlatform() {
                color.ToRgba(out byte r, out byte g, out byte b, out byte a);
                return new Android.Graphics.Color(r, g, b, a);
            }
        }
        extension(Context context) {
            /// <summary>
            /// Device-independent units to pixels by the display density of the context's resources.
            /// </summary>
            public float ToPixels(double dp) => (float)(dp * context.Resources.DisplayMetrics.Density);
            public double FromPixels(double pixels) => pixels / context.Resources.DisplayMetrics.Density;
        }
        extension(IMauiContext mauiContext) {
            /// <summary>
            /// The Android context behind the MAUI context: the app's own context.
            /// </summary>
            public Context Context => AndroidDevice.ApplicationContext;
        }
    }
}
namespace Microsoft.Maui.Controls.Platform {
    public static class AndroidFontExtensions {
        static readonly ConditionalWeakTable<IFontManager, ConcurrentDictionary<Font, Typeface>> typefaces = new ConditionalWeakTable<IFontManager, ConcurrentDictionary<Font, Typeface>>();
        extension(Font font) {
            /// <summary>
            /// The typeface of the font's family, weight and slant; each font manager creates a
            /// font's typeface once and then hands out the same one.
            /// </summary>
            public Typeface ToTypeface(IFontManager fontManager) {
                return typefaces.GetValue(fontManager, _ => new ConcurrentDictionary<Font, Typeface>()).GetOrAdd(font, CreateTypeface);
            }
        }
        static Typeface CreateTypeface(Font font) {
            var family = string.IsNullOrEmpty(font.Family) ? Typeface.Default : Typeface.Create(font.Family, TypefaceStyle.Normal);
            return Typeface.Create(family, (int)font.Weight, font.Slant != FontSlant.Default);
        }
    }
}
namespace Microsoft.Maui.ApplicationModel {
    public static class AndroidPlatformExtensions {
        extension(Platform) {
            public static Activity CurrentActivity => AndroidDevice.CurrentActivity;
        }
    }
    public sealed class ActivityStateManager {
        ActivityStateManager() { }
        public static ActivityStateManager Default { get; } = new ActivityStateManager();
        public Activity GetCurrentActivity() => AndroidDevice.CurrentActivity;
    }
}
