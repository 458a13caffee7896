/*
 * Reports an owner's child additions and removals to VisualDiagnostics. It remembers each added
 * child's index in its collection so the same index can be passed when that child is removed.
 * Single replacements and collection batches both remove old children before adding new ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Maui;
namespace DevExpress.Maui.Core.Internal {
    public class VisualDiagnosticsHelper {
        IVisualTreeElement owner;
        Dictionary<IVisualTreeElement, int> itemIndeciesCache = new Dictionary<IVisualTreeElement, int>();
        public VisualDiagnosticsHelper(IVisualTreeElement owner) => this.owner = owner;
        void OnChildRemoved<T>(IList<T> collection, IVisualTreeElement oldChild) {
            // The child must have been added through this helper, or the lookup throws
            // KeyNotFoundException. The index reported is the one recorded when the child was
            // added.
            VisualDiagnostics.OnChildRemoved(owner, oldChild, itemIndeciesCache[oldChild]);
            itemIndeciesCache.Remove(oldChild);
        }
        void OnChildAdded<T>(IList<T> collection, IVisualTreeElement newChild) {
            // Expects the child to be in the collection already; otherwise IndexOf stores -1.
            itemIndeciesCache[newChild] = collection.IndexOf((T)newChild);
            VisualDiagnostics.OnChildAdded(owner, newChild);
        }
        public void OnChildChanged<T>(IList<T> collection, IVisualTreeElement oldChild, IVisualTreeElement newChild) {
            if (oldChild != null)
                OnChildRemoved(collection, oldChild);
            if (newChild != null)
                OnChildAdded(collection, newChild);
        }
        public void OnChildrenChanged<T>(IList<T> collection, IList oldChildren, IList newChildren) {
            if (oldChildren != null) {
                foreach (IVisualTreeElement child in oldChildren)
                    OnChildRemoved(collection, child);
            }
            if (newChildren != null) {
                foreach (IVisualTreeElement child in newChildren)
                    OnChildAdded(collection, child);
            }
        }
    }
}
