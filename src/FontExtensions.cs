/*
 * Returns a font's size narrowed from double to float.
 */
using Microsoft.Maui;
namespace DevExpress.Maui.Core.Internal {
    public static class FontExtensions {
        public static float GetSize(this Font font) {
            return (float)font.Size;
        }
    }
}
