/*
 * Reads the main display through MAUI's DeviceDisplay on every access, so sizes are never cached.
 */
using System;
using Microsoft.Maui.Devices;
namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// The main display's size in device-independent units and its change event.
    /// </summary>
    public static class DisplayHelper {
        /// <summary>
        /// Pixels divided by density; for example, 1080 px at density 2.625 gives about 411 units.
        /// </summary>
        public static double CurrentScreenWidth => DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
        public static double CurrentScreenHeight => DeviceDisplay.Current.MainDisplayInfo.Height / DeviceDisplay.Current.MainDisplayInfo.Density;
        /// <summary>
        /// Handlers are attached to and detached from DeviceDisplay.Current directly and are not
        /// stored here.
        /// </summary>
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged {
            add => DeviceDisplay.Current.MainDisplayInfoChanged += value;
            remove => DeviceDisplay.Current.MainDisplayInfoChanged -= value;
        }
    }
}
