/*
 * Binds a MAUI element to an Android view that a subclass creates, and keeps the view's maximum
 * width and height in step with the element's requests. Initialize stores the element and context,
 * builds the native view and then runs Setup. Connect subscribes to the element's InvalidateView
 * event, so each invalidation reruns UpdateAll between the Before and After hooks, and Disconnect
 * removes that subscription. Subclasses extend UpdateValue and UpdateAll for their own properties.
 */
using Android.Content;
using Android.Views;
using DevExpress.Android.Core;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
    public abstract class DXViewWrapper<TVirtualControl, TNativeControl> where TVirtualControl : VisualElement, IDXViewController where TNativeControl : global::Android.Views.View {
        public TVirtualControl Element { get; private set; }
        public TNativeControl Control { get; private set; }
        public Context Context { get; private set; }
        public bool IsConnected { get; private set; }
        protected bool IsUpdateOnThemeChanged { get; set; }
        /// <summary>
        /// Must run before Connect, because Connect and every update read Element. CreateNativeView
        /// is called after Element and Context are set, so an override can use both.
        /// </summary>
        public void Initialize(TVirtualControl element, Context context) {
            Element = element;
            Context = context;
            Control = CreateNativeView();
            Setup();
        }
        public abstract TNativeControl CreateNativeView();
        public virtual void Setup() { }
        public virtual void Connect() {
            IsConnected = true;
            Element.InvalidateView += OnInvalidateView;
        }
        void OnInvalidateView(object sender, DXViewInvalidateEventArgs e) {
            try {
                // Overrides see the flag only while this invalidation runs. The finally block
                // resets it to false even if an update throws.
                IsUpdateOnThemeChanged = e.IsThemeChanged;
                BeforeInvalidateView();
                UpdateAll();
                AfterInvalidateView();
            }
            finally {
                IsUpdateOnThemeChanged = false;
            }
        }
        protected virtual void AfterInvalidateView() {
        }
        protected virtual void BeforeInvalidateView() {
        }
        public virtual void Disconnect() {
            Element.InvalidateView -= OnInvalidateView;
            IsConnected = false;
        }
        public virtual void UpdateTheme() => UpdateAll();
        public virtual void UpdateValue(string property) {
            switch(property) {
                case nameof(VisualElement.MaximumWidthRequest): UpdateMaximumWidth(); break;
                case nameof(VisualElement.MaximumHeightRequest): UpdateMaximumHeight(); break;
            }
        }
        public virtual void UpdateAll() {
            UpdateMaximumWidth();
            UpdateMaximumHeight();
        }
        void UpdateMaximumWidth() {
            // The size is applied only when the view is a DXNativeView. An unbounded request such
            // as PositiveInfinity becomes int.MaxValue through ToNative.
            if(Control is DXNativeView view)
                view.MaximumWidth = Element.MaximumWidthRequest.ToNative(Context);
        }
        void UpdateMaximumHeight() {
            if(Control is DXNativeView view)
                view.MaximumHeight = Element.MaximumHeightRequest.ToNative(Context);
        }
    }
}
