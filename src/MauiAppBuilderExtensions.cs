using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.LifecycleEvents;

namespace DevExpress.Maui.Core {
    public static class MauiAppBuilderExtensions {
        /// <summary>
        /// Starts the library in an app: hands the app's handler collection to the controls'
        /// registrations and registers the library's platform services.
        /// </summary>
        public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder) {
            builder.ConfigureMauiHandlers(handlers => Internal.DevExpressHandlers.SetHandlers(handlers));
#if __ANDROID__
            builder.Services.AddSingleton<Internal.IDXPrintService, Internal.DXPrintService>();
            builder.Services.AddSingleton<Internal.IDXSaveFileDialogService, Internal.DXSaveFileDialogService>();
            builder.Services.AddSingleton<Internal.IPlatformThreadUtilsService, Internal.ThreadUtilsService>();
            var platformThemeManager = new Internal.PlatformThemeManager();
            builder.Services.AddSingleton<Internal.IPlatformThemeManager>(platformThemeManager);
            bool initialized = false;
            builder.ConfigureLifecycleEvents(events => events.AddAndroid(android => android.OnCreate((activity, bundle) => {
                // The application's handler, which gives the palette's context, exists once the
                // platform creates an activity.
                if(!initialized) {
                    initialized = true;
                    platformThemeManager.Initialize();
                }
                platformThemeManager.CurrentActivity = activity;
                platformThemeManager.OnActivityCreated();
                // The seed colour may not change, so the bars are applied to the new window here.
                platformThemeManager.UpdateSystemBars();
            }).OnDestroy(activity => {
                // Frees the place, so the next activity created, such as the recreated one, is kept.
                if(platformThemeManager.CurrentActivity == activity)
                    platformThemeManager.CurrentActivity = null;
            })));
#endif
            return builder;
        }
    }
}
