using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace DevExpress.Maui.Core {
    public static class MauiAppBuilderExtensions {
        /// <summary>
        /// Starts the library in an app: hands the app's handler collection to the controls'
        /// registrations and registers the library's platform services.
        /// </summary>
        public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder) {
            builder.ConfigureMauiHandlers(handlers => Internal.DevExpressHandlers.SetHandlers(handlers));
            builder.Services.AddSingleton<Internal.IDXPrintService, Internal.DXPrintService>();
            builder.Services.AddSingleton<Internal.IDXSaveFileDialogService, Internal.DXSaveFileDialogService>();
            builder.Services.AddSingleton<Internal.IPlatformThreadUtilsService, Internal.ThreadUtilsService>();
            return builder;
        }
    }
}
