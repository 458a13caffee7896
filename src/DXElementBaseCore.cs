/*
 * Tracks whether an element is loaded by following the Loaded and Unloaded events of its parent
 * View and pushing that state down to its DXElementBaseCore children. EnsureCtor runs one-time
 * setup that creates the children connector and hooks descendant events; the connector's child
 * callbacks and the per-property handlers feed virtual hooks that subclasses override. A change of
 * IsLoaded first calls OnLoaded or OnUnloaded, then raises the matching event, then copies the new
 * value to the logical children of this type.
 */
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DevExpress.Maui.Core.Internal {
    public abstract class DXElementBaseCore : Element {
        bool isLoaded;
        DXChildrenConnector childrenConnector;
        /// <summary>
        /// Guards EnsureCtor so the setup runs once even when it is reached both from the
        /// constructor and from an early ChildrenConnector access.
        /// </summary>
        bool isCtorInitialized;
        protected event EventHandler Loaded;
        protected event EventHandler Unloaded;
        internal void RaiseLoaded() {
            Loaded?.Invoke(this, EventArgs.Empty);
        }
        internal void RaiseUnloaded() {
            Unloaded?.Invoke(this, EventArgs.Empty);
        }
        protected bool IsLoaded {
            get {
                return isLoaded;
            }
            private set {
                SetPropertyHelper.Set(ref isLoaded, value, OnIsLoadedChanged);
            }
        }
        protected internal DXObservableCollection<Element> LogicalChildrenCore {
            get {
                return ChildrenConnector.LogicalChildren;
            }
        }
        /// <summary>
        /// Calls EnsureCtor first so a read that happens before the constructor body has run still
        /// finds the connector created.
        /// </summary>
        DXChildrenConnector ChildrenConnector {
            get {
                EnsureCtor();
                return childrenConnector;
            }
        }
        public DXElementBaseCore() {
            EnsureCtor();
        }
        protected void EnsureCtor() {
            if(isCtorInitialized) return;
            isCtorInitialized = true;
            // OnBeforeCtor runs before OnAfterCtor, so an OnAfterCtor override can rely on the
            // connector and the descendant handlers being in place.
            OnBeforeCtor();
            OnAfterCtor();
        }
        protected virtual void OnBeforeCtor() {
            if(childrenConnector == null) {
                childrenConnector = new DXChildrenConnector(this, OnChildAddedCore, OnChildRemovedCore);
            }
            DescendantAdded += OnDescendantAdded;
            DescendantRemoved += OnDescendantRemoved;
        }
        protected virtual void OnAfterCtor() {
        }
        protected virtual void OnLoaded() {
        }
        protected virtual void OnUnloaded() {
        }
        protected virtual void OnChildAddedCore(Element child, int index, bool isVisibleChild) {
        }
        protected virtual void OnChildRemovedCore(Element child, int index, bool isVisibleChild) {
        }
        Dictionary<string, List<Action>> handlers;
        /// <summary>
        /// Several actions can be registered for one property name; they are kept in registration
        /// order and run in that order after the base notification in OnPropertyChanged.
        /// </summary>
        protected internal void RegisterPropertyChanged(string propertyName, Action onPropertyChanged) {
            if(handlers == null) handlers = new Dictionary<string, List<Action>>();
            handlers
                .GetOrAdd(propertyName, () => new List<Action>())
                .Add(onPropertyChanged);
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // When nothing was ever registered, handlers is null, the comparison with true is
            // false and no action runs.
            if(handlers?.TryGetValue(propertyName, out List<Action> list) == true)
                list.ForEach(x => x());
        }
        protected override void OnParentChanging(ParentChangingEventArgs args) {
            base.OnParentChanging(args);
            // Moves the Loaded and Unloaded subscriptions from the old parent View to the new one,
            // so a former parent no longer toggles this element's state.
            if(args.OldParent is View oldParentView) {
                oldParentView.Loaded -= OnParentLoaded;
                oldParentView.Unloaded -= OnParentUnloaded;
            }
            if(args.NewParent is View newParentView) {
                newParentView.Loaded += OnParentLoaded;
                newParentView.Unloaded += OnParentUnloaded;
            }
        }
        protected override void OnParentChanged() {
            base.OnParentChanged();
            // Detaching makes the element unloaded; a View parent supplies its current IsLoaded
            // right away, while a parent that is an Element but not a View leaves the state as it
            // was.
            if(Parent == null) {
                IsLoaded = false;
                return;
            }
            if(Parent is View parentView) {
                IsLoaded = parentView.IsLoaded;
            }
        }
        void OnIsLoadedChanged() {
            if(IsLoaded)
                OnLoaded();
            else
                OnUnloaded();
            if(IsLoaded)
                RaiseLoaded();
            else
                RaiseUnloaded();
            // Cascades the new state to direct logical children that derive from this class; their
            // own setters pass it further down the tree.
            var logicalDXElementChildren = LogicalChildrenCore.OfType<DXElementBaseCore>();
            foreach(var child in logicalDXElementChildren)
                child.IsLoaded = IsLoaded;
        }
        void OnParentLoaded(object sender, EventArgs e) {
            IsLoaded = true;
        }
        void OnParentUnloaded(object sender, EventArgs e) {
            IsLoaded = false;
        }
        void OnDescendantAdded(object sender, ElementEventArgs e) {
            // A newly added descendant takes this element's current state, so an element inserted
            // under an already loaded tree starts out loaded.
            if(e.Element is DXElementBaseCore dxElement)
                dxElement.IsLoaded = IsLoaded;
        }
        void OnDescendantRemoved(object sender, ElementEventArgs e) {
            // A removed descendant is marked unloaded whatever this element's own state is.
            if(e.Element is DXElementBaseCore dxElement)
                dxElement.IsLoaded = false;
        }
    }
}
