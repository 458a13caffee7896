namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Access to MAUI members that are not part of the controls' own surface.
    /// </summary>
    public static class MauiReflection {
        public static class BindableObject {
            public static void SetInheritedBindingContext(Microsoft.Maui.Controls.BindableObject bindable, object value) {
                Microsoft.Maui.Controls.BindableObject.SetInheritedBindingContext(bindable, value);
            }
        }
    }
}
