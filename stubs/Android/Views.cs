// Stand-in for Android's view types that the library uses.
using System;
using Android.Content;

namespace Android.Views {
    [Flags]
    public enum SystemUiFlags {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LightNavigationBar = 16,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096,
        LightStatusBar = 8192,
    }
    public interface IViewParent {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }
    public partial class View : Java.Lang.Object {
        public View(Context context) {
            Context = context;
        }
        protected View(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public IViewParent Parent { get; internal set; }
        public SystemUiFlags SystemUiFlags { get; set; }
    }
    public class ViewGroup : View, IViewParent {
        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Whether a child asked this group not to intercept its touch events.
        /// </summary>
        public bool DisallowInterceptTouchEvent { get; private set; }
        /// <summary>
        /// AddView only sets the child's Parent and keeps no list of children. A child that already
        /// has a parent is accepted again, whereas Android throws IllegalStateException.
        /// </summary>
        public void AddView(View child) => child.Parent = this;
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) {
            DisallowInterceptTouchEvent = disallowIntercept;
        }
    }
    /// <summary>
    /// An activity's window: its system bar colours and its decor view.
    /// </summary>
    public class Window : Java.Lang.Object {
        public View DecorView { get; } = new View(null);
        public Android.Graphics.Color StatusBarColor { get; private set; }
        public Android.Graphics.Color NavigationBarColor { get; private set; }
        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color;
        public void SetNavigationBarColor(Android.Graphics.Color color) => NavigationBarColor = color;
    }
}
