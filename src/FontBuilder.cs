/*
 * Builds a MAUI Font at regular weight and default slant, then layers fontAttributes on with
 * WithAttributes; a null fontFamily selects the system font of that size instead of a named
 * family.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace DevExpress.Maui.Core.Internal {
    public static class FontBuilder {
        public static Font CreateFont(FontAttributes fontAttributes, string fontFamily, double fontSize, bool fontAutoScalingEnabled = true) {
            if (fontFamily == null) {
                return Font.SystemFontOfSize(fontSize, FontWeight.Regular, FontSlant.Default, fontAutoScalingEnabled).WithAttributes(fontAttributes);
            }
            return Font.OfSize(fontFamily, fontSize, FontWeight.Regular, FontSlant.Default, fontAutoScalingEnabled).WithAttributes(fontAttributes);
        }
    }
}
