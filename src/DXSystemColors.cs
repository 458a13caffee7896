/*
 * Exposes named system-color slots as static Color properties; every slot returns DXColor.Empty
 * except HotTrack, which is built from explicit components. Each property is expression-bodied, so
 * every read calls into DXColor again rather than returning a stored value, and changing a slot
 * means editing its getter.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Platform;
namespace DevExpress.Maui.Core.Internal {
    public static class DXSystemColors {
        /// <summary>
        /// 29 of the 30 slots return DXColor.Empty, so code reading them receives that value rather
        /// than a distinct color per slot.
        /// </summary>
        public static Color Control => DXColor.Empty;
        public static Color ControlDark => DXColor.Empty;
        public static Color Window => DXColor.Empty;
        public static Color ActiveBorder => DXColor.Empty;
        public static Color ActiveCaption => DXColor.Empty;
        public static Color ActiveCaptionText => DXColor.Empty;
        public static Color AppWorkspace => DXColor.Empty;
        public static Color ControlDarkDark => DXColor.Empty;
        public static Color ControlLight => DXColor.Empty;
        public static Color ControlLightLight => DXColor.Empty;
        public static Color ControlText => DXColor.Empty;
        public static Color Desktop => DXColor.Empty;
        public static Color GrayText => DXColor.Empty;
        public static Color Highlight => DXColor.Empty;
        public static Color HighlightText => DXColor.Empty;
        /// <summary>
        /// The only slot built with DXColor.FromArgb, which is called again on every access.
        /// </summary>
        public static Color HotTrack => DXColor.FromArgb(0, 0, 255);
        public static Color InactiveBorder => DXColor.Empty;
        public static Color InactiveCaption => DXColor.Empty;
        public static Color InactiveCaptionText => DXColor.Empty;
        public static Color Info => DXColor.Empty;
        public static Color InfoText => DXColor.Empty;
        public static Color Menu => DXColor.Empty;
        public static Color MenuText => DXColor.Empty;
        public static Color ScrollBar => DXColor.Empty;
        public static Color WindowFrame => DXColor.Empty;
        public static Color WindowText => DXColor.Empty;
        public static Color GradientActiveCaption => DXColor.Empty;
        public static Color GradientInactiveCaption => DXColor.Empty;
        public static Color MenuBar => DXColor.Empty;
        public static Color MenuHighlight => DXColor.Empty;
    }
}
