/*
 * Turns an IImageSource into PNG bytes: MAUI's image service loads an Android Drawable, which is
 * rasterized to a Bitmap and compressed into the caller's stream. GetStreamAsync wraps this in a
 * MemoryStream rewound to the start. WriteToStreamAsync refuses to run on the main thread, and the
 * JPEG helpers share the same Bitmap path.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Java.IO;
using Java.Net;
using Java.Nio;
using Java.Util;
using Java.Util.Concurrent.Atomic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Platform;
using System;
using System.Threading.Tasks;
using Android.Graphics.Drawables.Shapes;
namespace DevExpress.Maui.Core.Internal {
    public static class ImageSourceExtensions {
        public static async Task WriteToStreamAsync(this IImageSource imageSource, IMauiContext mauiContext, System.IO.Stream stream) {
            if (MainThread.IsMainThread) {
                throw new InvalidOperationException("This method cannot be called from the main thread.");
            }
            IImageSourceServiceResult<global::Android.Graphics.Drawables.Drawable> platformImage = default;
            if (ON.iOS) {
                // This branch loads through MainThread.InvokeOnMainThreadAsync and awaits it; the
                // other branch loads on the current background thread.
                await MainThread.InvokeOnMainThreadAsync(async () => platformImage = await imageSource.GetPlatformImageAsync(mauiContext));
            } else {
                platformImage = await imageSource.GetPlatformImageAsync(mauiContext);
            }
#pragma warning disable CA1416
            // Disposes the service result once the PNG has been written to stream.
            using(platformImage)
                PlatformImageToPngStream(platformImage.Value, stream);
#pragma warning restore CA1416
        }
        public static async Task<System.IO.MemoryStream> GetStreamAsync(this IImageSource imageSource, IMauiContext mauiContext) {
            var stream = new System.IO.MemoryStream();
            await WriteToStreamAsync(imageSource, mauiContext, stream);
            // Rewound so the caller reads from the first byte; the caller owns and disposes the
            // returned stream.
            stream.Position = 0;
            return stream;
        }
        internal static void PlatformImageToPngStream(Drawable image, System.IO.Stream stream) {
            PlatformImageToPngStream(DrawableToBitmap(image), stream);
        }
        internal static void PlatformImageToJpegStream(Drawable image, System.IO.Stream stream) {
            PlatformImageToJpegStream(DrawableToBitmap(image), stream);
        }
        internal static void PlatformImageToPngStream(Bitmap bitmap, System.IO.Stream stream) {
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
        }
        internal static void PlatformImageToJpegStream(Bitmap bitmap, System.IO.Stream stream) {
            bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
        }
        static Bitmap DrawableToBitmap(Drawable drawable) {
            if (drawable is BitmapDrawable bitmapDrawable) {
                // No canvas is drawn here; the Bitmap held by the BitmapDrawable is compressed as
                // it is.
                return bitmapDrawable.Bitmap;
            }
            // Size comes from Bounds when set, else from the intrinsic size; a width or height of
            // 0 or less becomes 1, so the bitmap is at least 1x1.
            int width = drawable.Bounds.IsEmpty ? drawable.IntrinsicWidth : drawable.Bounds.Width();
            int height = drawable.Bounds.IsEmpty ? drawable.IntrinsicHeight : drawable.Bounds.Height();
            Bitmap bitmap = global::Android.Graphics.Bitmap.CreateBitmap(
                width <= 0 ? 1 : width,
                height <= 0 ? 1 : height,
                global::Android.Graphics.Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);
            // The drawable keeps these new bounds after the call.
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);
            return bitmap;
        }
    }
}
