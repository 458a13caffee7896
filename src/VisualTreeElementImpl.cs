/*
 * Keeps an owner's visual children in its own list, setting or clearing each child's Parent and
 * notifying VisualDiagnostics. GetVisualChildren returns that list itself.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
namespace DevExpress.Maui.Core.Internal {
    public class VisualTreeElementImpl {
        readonly Element owner;
        List<IVisualTreeElement> children = new List<IVisualTreeElement>(1);
        public VisualTreeElementImpl(Element owner) {
            this.owner = owner;
        }
        void AddChild(View child, bool setParent = true) {
            if(setParent)
                child.Parent = owner;
            children.Add(child);
            VisualDiagnostics.OnChildAdded(owner, child);
        }
        void RemoveChild(View child, bool clearParent = true) {
            children.Remove(child);
            if(clearParent)
                child.Parent = null;
            // Each removal is reported at index 0, not at the child's former position in the list.
            VisualDiagnostics.OnChildRemoved(owner, child, 0);
        }
        /// <summary>
        /// The old child is removed before the new one is added, so replacing a child with itself
        /// leaves it in the list once.
        /// </summary>
        public void OnChildChanged(View oldChild, View newChild) {
            if(oldChild != null)
                RemoveChild(oldChild);
            if(newChild != null)
                AddChild(newChild);
        }
        public IReadOnlyList<IVisualTreeElement> GetVisualChildren() => children;
    }
}
