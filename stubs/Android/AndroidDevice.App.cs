// Stand-in for the platform side of a launched MAUI app on the device: the platform application
// that holds the app's services, its Application with a handler and MAUI context, the Android
// lifecycle events raised when an activity is created or destroyed, and the device's wallpaper
// palette.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.LifecycleEvents;

namespace Android.StandIn {
    public static partial class AndroidDevice {
        /// <summary>
        /// The resource id of the first of the eight system palette colours.
        /// </summary>
        const int PaletteColorId = 17170489;

        /// <summary>
        /// Launches the app as the platform does before its first activity: the app becomes the
        /// current platform application, and its Application gets a handler whose MAUI context
        /// gives the application context.
        /// </summary>
        public static void Launch(MauiApp app) {
            var platformApplication = new PlatformApplication(app.Services);
            IPlatformApplication.Current = platformApplication;
            ApplicationContext = platformApplication;
            var handler = new PlatformApplicationHandler(platformApplication);
            handler.SetMauiContext(new MauiContext(app.Services));
            platformApplication.Application.Handler = handler;
        }
        /// <summary>
        /// Sets the eight colours of the system palette that the wallpaper gives, from the first
        /// palette id on.
        /// </summary>
        public static void SetPalette(params uint[] colors) {
            var resources = Android.Content.Res.Resources.System;
            lock(resources.Colors) {
                for(int i = 0; i < 8; i++)
                    resources.Colors[PaletteColorId + i] = new Android.Graphics.Color((int)colors[i]);
            }
        }
        static partial void OnActivityCreated(Activity activity, Bundle savedInstanceState) {
            IPlatformApplication.Current?.Services.GetService<ILifecycleEventService>()?.InvokeEvents<AndroidLifecycle.OnCreate>(nameof(AndroidLifecycle.OnCreate), del => del(activity, savedInstanceState));
        }
        static partial void OnActivityDestroyed(Activity activity) {
            IPlatformApplication.Current?.Services.GetService<ILifecycleEventService>()?.InvokeEvents<AndroidLifecycle.OnDestroy>(nameof(AndroidLifecycle.OnDestroy), del => del(activity));
        }

        class PlatformApplication : Context, IPlatformApplication {
            public PlatformApplication(IServiceProvider services) {
                Services = services;
                Application = services.GetRequiredService<IApplication>();
            }
            public IServiceProvider Services { get; }
            public IApplication Application { get; }
        }
        class PlatformApplicationHandler : ApplicationHandler {
            readonly Context context;
            public PlatformApplicationHandler(Context context) {
                this.context = context;
            }
            protected override object CreatePlatformElement() => context;
        }
    }
}
