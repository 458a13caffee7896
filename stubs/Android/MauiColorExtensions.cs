// Stand-in for MAUI's Android-only conversion of a MAUI colour to the platform's colour.
namespace Microsoft.Maui.Platform {
    public static class MauiColorExtensions {
        extension(Microsoft.Maui.Graphics.Color color) {
            public Android.Graphics.Color ToPlatform() => new Android.Graphics.Color(color.ToInt());
        }
    }
}
