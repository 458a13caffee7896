/*
 * Resolves the template for an item: a DataTemplateSelector picks one for the item and container,
 * and any other template, or null, is returned unchanged.
 */
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.Core.Internal {
    public static class DataTemplateExtensions {
        public static DataTemplate SelectTemplate(this DataTemplate template, object item, BindableObject container) {
            if (template is DataTemplateSelector selector)
                return selector.SelectTemplate(item, container);
            return template;
        }
    }
}
