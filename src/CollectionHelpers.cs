using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    public static class DictionaryExtensions {
        /// <summary>
        /// Returns the value under the key, first adding the one that create makes when the key is
        /// missing.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create) {
            if(!dictionary.TryGetValue(key, out TValue value)) {
                value = create();
                dictionary.Add(key, value);
            }
            return value;
        }
    }
    /// <summary>
    /// Yields the first enumerator's items, then the second's.
    /// </summary>
    public class MergedEnumerator<T> : IEnumerator<T> {
        readonly IEnumerator<T> first;
        readonly IEnumerator<T> second;
        bool firstDone;
        public MergedEnumerator(IEnumerator<T> first, IEnumerator<T> second) {
            this.first = first;
            this.second = second;
        }
        public T Current => firstDone ? second.Current : first.Current;
        object IEnumerator.Current => Current;
        public bool MoveNext() {
            if(!firstDone && first.MoveNext())
                return true;
            firstDone = true;
            return second.MoveNext();
        }
        public void Reset() {
            first.Reset();
            second.Reset();
            firstDone = false;
        }
        public void Dispose() {
            first.Dispose();
            second.Dispose();
        }
    }
}
