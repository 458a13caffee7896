/*
 * Keeps an owner element's single-child list and reports child additions and removals to MAUI's
 * VisualDiagnostics, or to a substitute IVisualDiagnostics set in tests. Single children go
 * through OnChildChanged, which updates Parent and the stored list; collection children are only
 * reported, through OnChildrenCollectionChanged and the Clearing handlers hooked by
 * SubscribeChildren. Collection reporting runs only with a debugger attached or IsInTest set,
 * while single-child reporting runs every time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.HotReload;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using System.Buffers.Text;
using System;
using System.Collections.ObjectModel;
namespace DevExpress.Maui.Core.Internal {
    public class HotReloadHelper {
        readonly Element owner;
        /// <summary>
        /// Holds only children passed through OnChildChanged; items reported from collections are
        /// never stored, so GetVisualChildren does not include them.
        /// </summary>
        List<IVisualTreeElement> children = new List<IVisualTreeElement>(1);
        public HotReloadHelper(Element owner) {
            this.owner = owner;
        }
        void AddChild(View child, bool setParent = true) {
            if (setParent)
                child.Parent = owner;
            children.Add(child);
            VisualDiagnosticsHelper.OnChildAdded(owner, child);
        }
        void RemoveChild(View child, bool clearParent = true) {
            children.Remove(child);
            if (clearParent)
                child.Parent = null;
            // Index 0 is reported whatever position the child had.
            VisualDiagnosticsHelper.OnChildRemoved(owner, child, 0);
        }
        void OnChildrenClearing<TItem>(object sender, EventArgs e) where TItem : IVisualTreeElement {
            // sender must be an IList<TItem>, anything else throws InvalidCastException; each item
            // is reported with its index while the collection still holds them.
            var items = (IList<TItem>)sender;
            for (int i = 0; i < items.Count; i++) {
                VisualDiagnosticsHelper.OnChildRemoved(owner, items[i], i);
            }
        }
        public void OnChildChanged(View oldChild, View newChild) {
            // Removal runs before addition, so passing the same view as both old and new detaches
            // it and then reattaches it.
            if (oldChild != null)
                RemoveChild(oldChild);
            if (newChild != null)
                AddChild(newChild);
        }
        public IReadOnlyList<IVisualTreeElement> GetVisualChildren() {
            return children;
        }
        public void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (!Debugger.IsAttached && !VisualDiagnosticsHelper.IsInTest)
                return;
            if (e.OldItems != null) {
                for (int i = 0; i < e.OldItems.Count; i++) {
                    // Indexes continue from OldStartingIndex, e.g. two items removed at 3 are
                    // reported as 3 and 4.
                    VisualDiagnosticsHelper.OnChildRemoved(owner, (IVisualTreeElement)e.OldItems[i], e.OldStartingIndex + i);
                }
            }
            if (e.NewItems != null) {
                foreach (IVisualTreeElement child in e.NewItems) {
                    VisualDiagnosticsHelper.OnChildAdded(owner, child);
                }
            }
        }
        public void SubscribeChildren<TItem>(ObservableCollection<TItem> children) where TItem : IVisualTreeElement {
            if (!Debugger.IsAttached && !VisualDiagnosticsHelper.IsInTest)
                return;
            // Only these two collection types get a Clearing handler here; any other
            // ObservableCollection gets no clearing reports.
            if (children is DXObservableCollection<TItem> dxObservableCollection) {
                dxObservableCollection.Clearing += OnChildrenClearing<TItem>;
            } else if (children is ObservableCollectionCore<TItem> core) {
                core.Clearing += OnChildrenClearing<TItem>;
            }
        }
        public void UnsubscribeChildren<TItem>(ObservableCollection<TItem> children) where TItem : IVisualTreeElement {
            // Not gated by the debugger or IsInTest check, so it also runs when SubscribeChildren
            // returned early.
            if (children is DXObservableCollection<TItem> dxObservableCollection) {
                dxObservableCollection.Clearing -= OnChildrenClearing<TItem>;
            } else if (children is ObservableCollectionCore<TItem> core) {
                core.Clearing -= OnChildrenClearing<TItem>;
            }
        }
        public class VisualDiagnosticsHelper {
            /// <summary>
            /// Static and shared by every helper; while null, calls go to MAUI's VisualDiagnostics.
            /// </summary>
            static IVisualDiagnostics service;
            internal static bool IsInTest { get; set; }
            internal static void TestSetService(IVisualDiagnostics value) {
                service = value;
            }
            internal static void TestClearService() {
                service = null;
            }
            public static void OnChildAdded(IVisualTreeElement parent, IVisualTreeElement child) {
                if (service == null) {
                    VisualDiagnostics.OnChildAdded(parent, child);
                    return;
                }
                service.OnChildAdded(parent, child);
            }
            public static void OnChildRemoved(IVisualTreeElement parent, IVisualTreeElement child, int oldLogicalIndex) {
                if (service == null) {
                    VisualDiagnostics.OnChildRemoved(parent, child, oldLogicalIndex);
                    return;
                }
                service.OnChildRemoved(parent, child, oldLogicalIndex);
            }
        }
        /// <summary>
        /// Contract a test substitute implements to receive the same two notifications.
        /// </summary>
        public interface IVisualDiagnostics {
            void OnChildAdded(IVisualTreeElement parent, IVisualTreeElement child);
            void OnChildRemoved(IVisualTreeElement parent, IVisualTreeElement child, int oldLogicalIndex);
        }
    }
}
