/*
 * Keeps two observable child lists, logical and visual, in step with a MAUI parent element. Any
 * item added to or removed from either list is inserted into or removed from the parent's logical
 * children, given or stripped of the parent's inherited binding context, and reported through the
 * caller's added and removed callbacks. The parent's logical child order is the logical list
 * followed by the visual list, and the nested merged list supplies that combined view and its
 * index mapping. When the connector is constructed with subscribeChildren, it also listens to each
 * child's PropertyChanged and sends registered property names to per-name handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    public class DXChildrenConnector {
        private Dictionary<string, Action<Element>> logicalChildHandlers;
        private Dictionary<string, Action<VisualElement>> visualChildHandlers;
        private readonly ChildAddedRemoved ChildAdded;
        private readonly ChildAddedRemoved ChildRemoved;
        /// <summary>
        /// Combined read-only view over both child lists, logical items first, used to turn a
        /// per-list index into the parent's logical child position.
        /// </summary>
        private readonly MergedReadOnlyList<Element> AllChildrenCore;
        /// <summary>
        /// Fixed at construction; it gates both the Register methods and the PropertyChanged
        /// subscriptions made when children are added.
        /// </summary>
        private readonly bool SubscribeChildren;
        public Element Parent { get; }
        public DXObservableCollection<Element> LogicalChildren { get; }
        public DXObservableCollection<VisualElement> VisualChildren { get; }
        public IReadOnlyList<Element> AllChildren { get { return AllChildrenCore; } }
        public DXChildrenConnector(Element parent, ChildAddedRemoved childAdded, ChildAddedRemoved childRemoved, bool subscribeChildren = false) {
            Parent = parent;
            ChildAdded = childAdded;
            ChildRemoved = childRemoved;
            SubscribeChildren = subscribeChildren;
            LogicalChildren = new DXObservableCollection<Element>();
            VisualChildren = new DXObservableCollection<VisualElement>();
            AllChildrenCore = new MergedReadOnlyList<Element>(LogicalChildren, VisualChildren);
            // Whenever the parent's binding context changes, every current child in both lists is
            // given the new value as its inherited context.
            Parent.BindingContextChanged += (s, e) => {
                LogicalChildren.ForEach(x => UpdateChildBindingContext(x, Parent.BindingContext), false);
                VisualChildren.ForEach(x => UpdateChildBindingContext(x, Parent.BindingContext), false);
            };
            // Each list reports its own changes with a flag for which list it is, so one shared
            // routine can handle all four cases.
            LogicalChildren.ItemsRemoved += (s, e) => OnChildrenChanged(e.Items, e.Index, true, false);
            VisualChildren.ItemsRemoved += (s, e) => OnChildrenChanged(e.Items, e.Index, true, true);
            LogicalChildren.ItemsAdded += (s, e) => OnChildrenChanged(e.Items, e.Index, false, false);
            VisualChildren.ItemsAdded += (s, e) => OnChildrenChanged(e.Items, e.Index, false, true);
        }
        /// <summary>
        /// Only one handler per property name is kept: Dictionary.Add throws ArgumentException if
        /// the name was already registered. The dictionary is created on the first registration.
        /// </summary>
        public void RegisterLogicalChildPropertyChanged(string propertyName, Action<Element> onPropertyChanged) {
            if(!SubscribeChildren)
                throw new NotSupportedException();
            if(logicalChildHandlers == null)
                logicalChildHandlers = new Dictionary<string, Action<Element>>();
            logicalChildHandlers.Add(propertyName, onPropertyChanged);
        }
        /// <summary>
        /// Same rules as the logical version, but the handler is called only for children of the
        /// visual list.
        /// </summary>
        public void RegisterVisualChildPropertyChanged(string propertyName, Action<VisualElement> onPropertyChanged) {
            if(!SubscribeChildren)
                throw new NotSupportedException();
            if(visualChildHandlers == null)
                visualChildHandlers = new Dictionary<string, Action<VisualElement>>();
            visualChildHandlers.Add(propertyName, onPropertyChanged);
        }
        private void OnChildrenChanged(IReadOnlyList<Element> items, int index, bool isRemoved, bool isVisibleChild) {
            // Removed items are processed from last to first, and each is reported at index + i,
            // its position in its own list before the removal.
            if(isRemoved)
                for(int i = items.Count - 1; i >= 0; i--)
                    OnChildRemovedCore(items[i], isVisibleChild, index + i);
            else
                for(int i = 0; i < items.Count; i++)
                    OnChildAddedCore(items[i], isVisibleChild, index + i);
        }
        private void OnChildAddedCore(Element child, bool isVisibleChild, int index) {
            // The parent holds both lists in one sequence, so a visual index is shifted by the
            // logical list's count. For example, with 3 logical children, visual index 1 is
            // inserted at parent position 4.
            var collection = isVisibleChild ? (IReadOnlyList<Element>)VisualChildren : LogicalChildren;
            int modelIndex = AllChildrenCore.ConvertIndex(collection, index);
            Parent.InsertLogicalChild(modelIndex, child);
            UpdateChildBindingContext(child, Parent.BindingContext);
            // The callback receives the index within the child's own list, not the merged parent
            // position.
            ChildAdded(child, index, isVisibleChild);
            if(SubscribeChildren) {
                if(isVisibleChild)
                    child.PropertyChanged += OnVisualChildPropertyChanged;
                else
                    child.PropertyChanged += OnLogicalChildPropertyChanged;
            }
        }
        private void OnChildRemovedCore(Element child, bool isVisibleChild, int index) {
            // Unsubscribes first, so property changes made while the child is being detached do
            // not reach the registered handlers.
            if(SubscribeChildren) {
                if(isVisibleChild)
                    child.PropertyChanged -= OnVisualChildPropertyChanged;
                else
                    child.PropertyChanged -= OnLogicalChildPropertyChanged;
            }
            Parent.RemoveLogicalChild(child);
            // Clearing the inherited context stops the detached child from keeping the parent's
            // data.
            UpdateChildBindingContext(child, null);
            ChildRemoved(child, index, isVisibleChild);
        }
        private void UpdateChildBindingContext(Element child, object bindingContext) {
            MauiReflection.BindableObject.SetInheritedBindingContext(child, bindingContext);
        }
        private void OnLogicalChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Nothing happens when no handler was ever registered or the changed property name has
            // none.
            if(logicalChildHandlers?.TryGetValue(e.PropertyName, out var handler) ?? false)
                handler((Element)sender);
        }
        private void OnVisualChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(visualChildHandlers?.TryGetValue(e.PropertyName, out var handler) ?? false)
                handler((VisualElement)sender);
        }
        /// <summary>
        /// Read-only concatenation of two lists: indexes from 0 to Count1 - 1 read the first list,
        /// and higher ones read the second after subtracting Count1.
        /// </summary>
        class MergedReadOnlyList<T> : IReadOnlyList<T> {
            IReadOnlyList<T> collection1;
            IReadOnlyList<T> collection2;
            public MergedReadOnlyList(IReadOnlyList<T> collection1, IReadOnlyList<T> collection2) {
                this.collection1 = collection1;
                this.collection2 = collection2;
            }
            public int Count { get { return collection1.Count + collection2.Count; } }
            public T this[int index] {
                get {
                    if(index >= collection1.Count)
                        return collection2[index - collection1.Count];
                    else
                        return collection1[index];
                }
            }
            /// <summary>
            /// Maps an index inside one of the two source lists to the combined index. The lists
            /// are matched by reference, and any other list gives -1.
            /// </summary>
            public int ConvertIndex(IReadOnlyList<T> collection, int index) {
                if(ReferenceEquals(collection1, collection))
                    return index;
                else if(ReferenceEquals(collection, collection2))
                    return collection1.Count + index;
                else
                    return -1;
            }
            IEnumerator<T> IEnumerable<T>.GetEnumerator() {
                return new MergedEnumerator<T>(collection1.GetEnumerator(), collection2.GetEnumerator());
            }
            IEnumerator IEnumerable.GetEnumerator() {
                return new MergedEnumerator<T>(collection1.GetEnumerator(), collection2.GetEnumerator());
            }
        }
        /// <summary>
        /// index is the child's position within its own list, and isVisibleChild tells which list
        /// it belongs to.
        /// </summary>
        public delegate void ChildAddedRemoved(Element child, int index, bool isVisibleChild);
    }
}
