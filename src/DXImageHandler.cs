/*
 * Extends the MAUI image handler so that a DXImage's TintColor tints the native Android ImageView
 * through a SrcIn color filter. The filter is applied when the handler connects and again whenever
 * the TintColor property is updated.
 */
using Android.Graphics;
using Android.Widget;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace DevExpress.Maui.Core.Internal;
public class DXImageHandler : ImageHandler {
    protected override void ConnectHandler(ImageView nativeView) {
        base.ConnectHandler(nativeView);
        UpdateColorFilter();
    }

    public override void UpdateValue(string property) {
        if(property == nameof(DXImage.TintColor))
            UpdateColorFilter();
        base.UpdateValue(property);
    }

    void UpdateColorFilter() {
        var dxImage = VirtualView as DXImage;
        if(dxImage is null)
            return;

        if(PlatformView.IsDisposed())
            return;

        // A null TintColor clears the filter, so the image shows its own colors.
        if(dxImage.TintColor is null)
            PlatformView.ClearColorFilter();
        else
            PlatformView.SetColorFilter(dxImage.TintColor.ToPlatform(), PorterDuff.Mode.SrcIn);
    }
}
