// Stand-in for the native view of the component maker's Android library: a view whose size is
// limited by a maximum width and height in pixels.
using Android.Content;

namespace DevExpress.Android.Core {
    public class DXNativeView : global::Android.Views.View {
        public DXNativeView(Context context) : base(context) { }
        public int MaximumWidth { get; set; } = int.MaxValue;
        public int MaximumHeight { get; set; } = int.MaxValue;
    }
}
