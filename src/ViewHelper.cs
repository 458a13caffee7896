using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    public static class ViewHelper {
        /// <summary>
        /// The font manager of the app the element is shown in, from its handler's services.
        /// </summary>
        public static IFontManager GetFontManager(Element element) {
            return element.Handler.MauiContext.Services.GetRequiredService<IFontManager>();
        }
    }
}
