/*
 * Adds a bindable TintColor to the standard image and registers DXImageHandler to render it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// An image tinted with TintColor; null leaves it untinted.
    /// </summary>
    public class DXImage : Image {
        public static readonly BindableProperty TintColorProperty = BindableRegistrar.New<DXImage>().Create(x => x.TintColor).AsProperty();
        public Color TintColor {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
        /// <summary>
        /// Runs once, before the first DXImage is created or TintColorProperty is read, so the
        /// handler registration comes before any instance exists.
        /// </summary>
        static DXImage() {
            DevExpressHandlers.TryAddHandler<DXImage, DXImageHandler>();
        }
    }
}
