/*
 * Extends ObservableCollection with events raised before and after items enter or leave. Range
 * inserts and removes raise one Add or Remove notification instead of one per item. Every path
 * builds a single argument object that lists the affected items and their start index, and passes
 * that same object to both the before and the after event. A replace or a move is reported as a
 * removal paired with an addition. A clear reports every item as removed from index 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Maui.Core.Internal {
    /// <summary>
    /// An observable collection that raises Clearing before a clear, while the items are still
    /// there.
    /// </summary>
    public class ObservableCollectionCore<T> : ObservableCollection<T> {
        public event EventHandler Clearing;
        protected override void ClearItems() {
            Clearing?.Invoke(this, EventArgs.Empty);
            base.ClearItems();
        }
    }
    public class DXObservableCollectionChangedEventArgs<T> : EventArgs, IDXObservableCollectionChangedEventArgs {
        public IReadOnlyList<T> Items { get; }
        public int Index { get; }
        /// <summary>
        /// Count reads Items, so it is the number of items in this change, not the size of the
        /// collection.
        /// </summary>
        public int Count => Items.Count;
        IEnumerable IDXObservableCollectionChangedEventArgs.Items => Items;
        public DXObservableCollectionChangedEventArgs(IReadOnlyList<T> items, int index) {
            Items = items;
            Index = index;
        }
    }
    /// <summary>
    /// Raises ItemsAdding and ItemsRemoving before each change and ItemsAdded and ItemsRemoved after
    /// it, for single items and for ranges alike. Handlers given through IDXObservableCollection are
    /// kept apart, since a delegate of the base argument type cannot be combined with the typed one.
    /// </summary>
    public class DXObservableCollection<T> : ObservableCollectionCore<T>, IDXObservableCollection {
        /// <summary>
        /// Backing delegates for the interface events; Raise invokes them after the typed events,
        /// with the same argument object.
        /// </summary>
        DXEventHandler<IDXObservableCollectionChangedEventArgs> itemsAdding, itemsRemoving, itemsAdded, itemsRemoved;
        public event DXEventHandler<DXObservableCollectionChangedEventArgs<T>> ItemsAdding;
        public event DXEventHandler<DXObservableCollectionChangedEventArgs<T>> ItemsRemoving;
        public event DXEventHandler<DXObservableCollectionChangedEventArgs<T>> ItemsAdded;
        public event DXEventHandler<DXObservableCollectionChangedEventArgs<T>> ItemsRemoved;
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> IDXObservableCollection.ItemsAdding { add => itemsAdding += value; remove => itemsAdding -= value; }
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> IDXObservableCollection.ItemsRemoving { add => itemsRemoving += value; remove => itemsRemoving -= value; }
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> IDXObservableCollection.ItemsAdded { add => itemsAdded += value; remove => itemsAdded -= value; }
        event DXEventHandler<IDXObservableCollectionChangedEventArgs> IDXObservableCollection.ItemsRemoved { add => itemsRemoved += value; remove => itemsRemoved -= value; }

        public void AddRange(IEnumerable<T> items) {
            InsertRange(Count, items);
        }
        public void InsertRange(int index, IEnumerable<T> items) {
            // Throws InvalidOperationException when called from inside a CollectionChanged
            // notification that has more than one subscriber, matching the base class's check for
            // single-item changes.
            CheckReentrancy();
            // The sequence is copied first, so a lazy source is enumerated only once and the same
            // list serves the events and the insert. An empty range returns without raising
            // anything.
            var list = items.ToList();
            if(list.Count == 0)
                return;
            var e = new DXObservableCollectionChangedEventArgs<T>(list, index);
            Raise(ItemsAdding, itemsAdding, e);
            // Writing to Items, the inner list, bypasses InsertItem, so no per-item events or
            // notifications fire. For example, inserting [a, b] at 2 puts a at 2 and b at 3.
            for(int i = 0; i < list.Count; i++)
                Items.Insert(index + i, list[i]);
            RaiseRangeChanged(NotifyCollectionChangedAction.Add, list, index);
            Raise(ItemsAdded, itemsAdded, e);
        }
        public void RemoveRange(int index, int count) {
            CheckReentrancy();
            if(count == 0)
                return;
            // The items to remove are read before anything changes, so the events and the Remove
            // notification can list them.
            var list = this.Skip(index).Take(count).ToList();
            var e = new DXObservableCollectionChangedEventArgs<T>(list, index);
            Raise(ItemsRemoving, itemsRemoving, e);
            // Each removal at the same index shifts the next item down. For example, index 1 and
            // count 2 on [a, b, c, d] removes b, then c, leaving [a, d].
            for(int i = 0; i < count; i++)
                Items.RemoveAt(index);
            RaiseRangeChanged(NotifyCollectionChangedAction.Remove, list, index);
            Raise(ItemsRemoved, itemsRemoved, e);
        }
        /// <summary>
        /// With useSnapshot the items are read from a copy, so the action may change the collection.
        /// </summary>
        public void ForEach(Action<T> action, bool useSnapshot) {
            // Without a snapshot the inner list is enumerated directly, and changing the
            // collection from the action makes its enumerator throw InvalidOperationException.
            foreach(var item in useSnapshot ? this.ToList() : Items)
                action(item);
        }
        /// <summary>
        /// Each element is cast to T, so an element of another type throws InvalidCastException
        /// during the copy in InsertRange, before any event is raised.
        /// </summary>
        void IDXObservableCollection.AddRange(IEnumerable items) => AddRange(items.Cast<T>());
        void IDXObservableCollection.InsertRange(int index, IEnumerable items) => InsertRange(index, items.Cast<T>());

        /// <summary>
        /// Single-item changes go through the base class, which does its own reentrancy check and
        /// raises its notifications between the before and after events.
        /// </summary>
        protected override void InsertItem(int index, T item) {
            var e = new DXObservableCollectionChangedEventArgs<T>(new[] { item }, index);
            Raise(ItemsAdding, itemsAdding, e);
            base.InsertItem(index, item);
            Raise(ItemsAdded, itemsAdded, e);
        }
        protected override void RemoveItem(int index) {
            var e = new DXObservableCollectionChangedEventArgs<T>(new[] { this[index] }, index);
            Raise(ItemsRemoving, itemsRemoving, e);
            base.RemoveItem(index);
            Raise(ItemsRemoved, itemsRemoved, e);
        }
        protected override void SetItem(int index, T item) {
            // The old item is reported as removed and the new one as added at the same index. Both
            // before events fire ahead of the change and both after events follow it.
            var removed = new DXObservableCollectionChangedEventArgs<T>(new[] { this[index] }, index);
            var added = new DXObservableCollectionChangedEventArgs<T>(new[] { item }, index);
            Raise(ItemsRemoving, itemsRemoving, removed);
            Raise(ItemsAdding, itemsAdding, added);
            base.SetItem(index, item);
            Raise(ItemsRemoved, itemsRemoved, removed);
            Raise(ItemsAdded, itemsAdded, added);
        }
        protected override void MoveItem(int oldIndex, int newIndex) {
            var removed = new DXObservableCollectionChangedEventArgs<T>(new[] { this[oldIndex] }, oldIndex);
            // The added arguments reuse the removed item list, so both describe the same moved
            // item, at its old and its new index.
            var added = new DXObservableCollectionChangedEventArgs<T>(removed.Items, newIndex);
            Raise(ItemsRemoving, itemsRemoving, removed);
            Raise(ItemsAdding, itemsAdding, added);
            base.MoveItem(oldIndex, newIndex);
            Raise(ItemsRemoved, itemsRemoved, removed);
            Raise(ItemsAdded, itemsAdded, added);
        }
        protected override void ClearItems() {
            // The contents are copied before clearing. The order is ItemsRemoving, then Clearing
            // from the base override, then the clear and ItemsRemoved. An empty collection still
            // raises Clearing but neither Items event.
            var e = new DXObservableCollectionChangedEventArgs<T>(this.ToList(), 0);
            Raise(ItemsRemoving, itemsRemoving, e);
            base.ClearItems();
            Raise(ItemsRemoved, itemsRemoved, e);
        }
        /// <summary>
        /// A range is one Add or Remove change that holds its items and their start index.
        /// </summary>
        void RaiseRangeChanged(NotifyCollectionChangedAction action, IList items, int index) {
            // Matches what the base class raises for one item: Count and the indexer change first,
            // then a single CollectionChanged for the whole range.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, items, index));
        }
        void Raise(DXEventHandler<DXObservableCollectionChangedEventArgs<T>> typed, DXEventHandler<IDXObservableCollectionChangedEventArgs> untyped, DXObservableCollectionChangedEventArgs<T> e) {
            // Changes with no items raise nothing; typed handlers run before interface handlers.
            if(e.Count == 0)
                return;
            typed?.Invoke(this, e);
            untyped?.Invoke(this, e);
        }
    }
}
