/*
 * Converts a device-independent value to whole Android pixels. Any value whose pixel count would
 * pass int.MaxValue, such as PositiveInfinity, is clamped to int.MaxValue.
 */
using Android.Content;
using Microsoft.Maui.Platform;
namespace DevExpress.Maui.Core.Internal {
    public static class TypeExtensions {
        public static int ToNative(this double value, Context context) {
            if(value > context.FromPixels(int.MaxValue))
                return int.MaxValue;
            return (int)context.ToPixels(value);
        }
    }
}
