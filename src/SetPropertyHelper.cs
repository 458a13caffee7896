using System;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// Stores a new value in a backing field and runs the callback only when the value changed by
    /// default equality; returns whether it changed.
    /// </summary>
    public static class SetPropertyHelper {
        public static bool Set<T>(ref T field, T value, Action onChanged) {
            if(EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            onChanged?.Invoke();
            return true;
        }
        public static bool Set<T>(ref T field, T value, Action<T, T> onChanged) {
            T oldValue = field;
            return Set(ref field, value, () => onChanged?.Invoke(oldValue, value));
        }
    }
}
