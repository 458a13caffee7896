/*
 * Holds the layout elements currently shown, in order, and the item-source index of the first one,
 * so the element at position i has index IndexInItemsSource + i. Elements enter and leave only at
 * the two ends. IndexInItemsSource is int.MaxValue while empty, so Math.Min in AddToStart and
 * AddToEnd takes the first added element's Index. The indexer, First and Last give null when
 * empty.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.Maui.Core.Internal {
    class VisibleElementCollection {
        public IEnumerable<LayoutElement> Items => List;
        public int Count => List.Count;
        public int Capacity => List.Capacity;
        public LayoutElement this[int index] => Count > 0 ? List[index] : null;
        public LayoutElement First => Count > 0 ? List[0] : null;
        public LayoutElement Last => Count > 0 ? List[Count - 1] : null;

        public int IndexInItemsSource { get; private set; } = int.MaxValue;
        List<LayoutElement> List { get; }

        public VisibleElementCollection(int capacity) {
            List = new List<LayoutElement>(capacity);
        }

        public int GetIndexInItemsSource(int i) {
            return IndexInItemsSource + i;
        }

        public void AddToStart(LayoutElement element) {
            List.Insert(0, element);
            IndexInItemsSource = Math.Min(IndexInItemsSource, element.Index);
        }

        public void AddToEnd(LayoutElement element) {
            List.Add(element);
            IndexInItemsSource = Math.Min(IndexInItemsSource, element.Index);
        }

        public void RemoveElement(bool fromStart) {
            if(fromStart)
                RemoveFirst();
            else
                RemoveLast();
        }

        void RemoveLast() {
            List.RemoveAt(Count - 1);
            if(List.Count == 0)
                IndexInItemsSource = int.MaxValue;
        }

        void RemoveFirst() {
            List.RemoveAt(0);
            // Removing the first element moves the start to the new First: indexes 5, 6, 7 become
            // 6, 7 with start 6.
            IndexInItemsSource = List.Count == 0 ? int.MaxValue : First.Index;
        }
    }
}
