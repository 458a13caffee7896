/*
 * Two small immutable holders: a content object paired with the template that presents it, and
 * event arguments carrying a value before and after a change.
 */
using System;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// A content object with the template that presents it.
    /// </summary>
    public class DXContentBundle {
        public object Content { get; }
        public DataTemplate Template { get; }
        public DXContentBundle(object content, DataTemplate template) {
            Content = content;
            Template = template;
        }
    }
    /// <summary>
    /// Generic, so handlers receive OldValue and NewValue already typed, without casts.
    /// </summary>
    public class ValueChangedEventArgs<T> : EventArgs {
        public T OldValue { get; }
        public T NewValue { get; }
        public ValueChangedEventArgs(T oldValue, T newValue) {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
