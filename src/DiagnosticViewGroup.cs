/*
 * An abstract Android ViewGroup base that passes both its JNI-handle constructor and its Context
 * constructor straight through to ViewGroup for subclasses.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace DevExpress.Maui.Core.Internal;

public abstract class DiagnosticViewGroup : ViewGroup {
    protected DiagnosticViewGroup(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    protected DiagnosticViewGroup(Context context) : base(context) { }
    protected void CheckLayoutLoop(int w, int h) {
    }
}
