using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Colours as the library's system colours give them; MAUI marks "no colour" with null, so
    /// Empty is null.
    /// </summary>
    public static class DXColor {
        public static Color Empty => null;
        public static Color FromArgb(int red, int green, int blue) => Color.FromRgb(red, green, blue);
    }
}
