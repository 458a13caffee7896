// Stand-in for MAUI's Android-only IMauiContext.Context: the Android context behind a MAUI context,
// here the device's activity in front, else the launched application.
using Android.Content;
using Android.StandIn;

namespace Microsoft.Maui.Platform {
    public static class MauiContextExtensions {
        extension(IMauiContext mauiContext) {
            public Context Context => (Context)AndroidDevice.CurrentActivity ?? IPlatformApplication.Current as Context;
        }
    }
}
