using Microsoft.Maui.Hosting;

namespace DevExpress.Maui.Core {
    public static class MauiAppBuilderExtensions {
        /// <summary>
        /// Starts the library in an app: hands the app's handler collection to the controls'
        /// registrations and registers the library's platform services.
        /// </summary>
        public static MauiAppBuilder UseDevExpress(this MauiAppBuilder builder) {
            builder.ConfigureMauiHandlers(handlers => Internal.DevExpressHandlers.SetHandlers(handlers));
            return builder;
        }
    }
}
