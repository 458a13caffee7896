/*
 * Resolves a content object and its template into a DXContentBundle exposed as ActualContent, and
 * raises ActualContentChanged whenever that bundle is replaced. The template comes from
 * ContentTemplate or, failing that, from ContentTemplateSelector, and changing it rebuilds the
 * bundle. Nothing is resolved until the connector is loaded, either through ForceLoad or when the
 * parent's ParentChanging event fires. Separately, bindable content with no binding context of its
 * own is given the parent's, and it follows the parent's later changes until something else sets
 * the content's context.
 */
using System;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    public class DXContentBundleConnector {
        object content;
        DataTemplate contentTemplate;
        DataTemplateSelector contentTemplateSelector;
        public Element Parent { get; private set; }
        public object Content {
            get { return content; }
            set { SetPropertyHelper.Set(ref content, value, OnContentChanged); }
        }
        public DataTemplate ContentTemplate {
            get { return contentTemplate; }
            set { SetPropertyHelper.Set(ref contentTemplate, value, OnContentTemplateChanged); }
        }
        public DataTemplateSelector ContentTemplateSelector {
            get { return contentTemplateSelector; }
            set { SetPropertyHelper.Set(ref contentTemplateSelector, value, OnContentTemplateSelectorChanged); }
        }
        DXContentBundle actualContent;
        public DXContentBundle ActualContent {
            get { return actualContent; }
            private set { SetPropertyHelper.Set(ref actualContent, value, OnActualContentChanged); }
        }
        public event EventHandler<ValueChangedEventArgs<DXContentBundle>> ActualContentChanged;
        DataTemplate actualTemplate;
        DataTemplate ActualTemplate {
            get { return actualTemplate; }
            set { SetPropertyHelper.Set(ref actualTemplate, value, OnActualTemplateChanged); }
        }
        /// <summary>
        /// Holds the binding context this connector last pushed into the content, or the
        /// StopUpdateBindingContext sentinel once the content is not bindable or manages its own
        /// context.
        /// </summary>
        object ContentBindingContext { get; set; }
        public DXContentBundleConnector(Element parent) {
            Parent = parent;
            Parent.ParentChanging += (s, e) => ForceLoad();
            Parent.BindingContextChanged += (s, e) => OnBindingContextChanged();
        }
        /// <summary>
        /// Loading happens once; later calls do nothing, and from then on template and content
        /// changes take effect immediately.
        /// </summary>
        public void ForceLoad() {
            if(isLoaded) return;
            isLoaded = true;
            UpdateActualTemplateAndContentBundle();
        }
        bool isLoaded;
        /// <summary>
        /// A private object that no real binding context can equal, so a content context compared
        /// against it never matches and is never overwritten.
        /// </summary>
        static readonly object StopUpdateBindingContext = new object();
        void OnBindingContextChanged() {
            UpdateContentBindingContext(false);
        }
        void OnContentChanged(object ov, object nv) {
            // Old content that still carries the context pushed into it by this connector is
            // reset, so it does not keep the parent's data after being replaced.
            if(ov is BindableObject bo && bo.BindingContext == ContentBindingContext) {
                bo.BindingContext = null;
                ContentBindingContext = null;
            }
            UpdateContentBindingContext(true);
            UpdateActualTemplateAndContentBundle();
        }
        void OnContentTemplateChanged() {
            // A selector is itself a DataTemplate, so it could be assigned here. It is rejected
            // because this path would use it as a plain template instead of calling
            // SelectTemplate.
            if(ContentTemplate is DataTemplateSelector) throw new NotSupportedException("You are using an instance of DataTemplateSelector to set the ContentTemplate property. Use ContentTemplateSelector property instead to set a template selector.");
            UpdateActualTemplate();
        }
        void OnContentTemplateSelectorChanged() {
            UpdateActualTemplate();
        }
        void OnActualTemplateChanged() {
            UpdateContentBundle();
        }
        void OnActualContentChanged(DXContentBundle ov, DXContentBundle nv) {
            ActualContentChanged?.Invoke(this, new ValueChangedEventArgs<DXContentBundle>(ov, nv));
        }
        /// <summary>
        /// With init true, new content adopts the parent's context only if its own was never set.
        /// On a later parent change, it follows only if its context still equals the last pushed
        /// value. For example, a Label given parent context A keeps A; when the parent switches to
        /// B, the Label's A still matches, so it becomes B. Had the Label's context been set to C
        /// in between, the mismatch switches to the sentinel and updates stop.
        /// </summary>
        void UpdateContentBindingContext(bool init) {
            if(!(Content is BindableObject bo)) {
                ContentBindingContext = StopUpdateBindingContext;
                return;
            }
            if(init) {
                if(!bo.IsSet(BindableObject.BindingContextProperty)) {
                    bo.BindingContext = Parent.BindingContext;
                    ContentBindingContext = Parent.BindingContext;
                }
                else {
                    ContentBindingContext = StopUpdateBindingContext;
                }
            }
            else {
                if(bo.BindingContext == ContentBindingContext) {
                    bo.BindingContext = Parent.BindingContext;
                    ContentBindingContext = Parent.BindingContext;
                }
                else {
                    ContentBindingContext = StopUpdateBindingContext;
                }
            }
        }
        void UpdateActualTemplateAndContentBundle() {
            // When UpdateActualTemplate returns false, the bundle is rebuilt here. A true result
            // leaves the rebuild to OnActualTemplateChanged, the callback passed to Set.
            if(!UpdateActualTemplate())
                UpdateContentBundle();
        }
        bool UpdateActualTemplate() {
            if(!isLoaded) return false;
            // An explicit ContentTemplate takes precedence. The selector is asked only when no
            // template is set, and it is given the Content and the parent. With neither set, the
            // template becomes null.
            if(ContentTemplate != null) return SetActualContentTemplate(ContentTemplate);
            if(ContentTemplateSelector != null) return SetActualContentTemplate(ContentTemplateSelector.SelectTemplate(Content, Parent));
            return SetActualContentTemplate(null);
        }
        void UpdateContentBundle() {
            if(!isLoaded) return;
            // A new bundle is created on every call, so ActualContent is replaced even when the
            // content and template are the same as before.
            ActualContent = new DXContentBundle(Content, ActualTemplate);
        }
        bool SetActualContentTemplate(DataTemplate value) {
            return SetPropertyHelper.Set(ref actualTemplate, value, OnActualTemplateChanged);
        }
    }
}
