using System;
using System.Collections.ObjectModel;

namespace Cymevio.Common.Collection
{
    /// <summary>
    /// Carries the item that was added to or removed from a BaseCollection.
    /// </summary>
    public class ItemAddedEventArgs<T> : EventArgs
    {
        public ItemAddedEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }

    /// <summary>
    /// A list of distinct items that tells when one is added or removed; adding an item it already
    /// holds does nothing.
    /// </summary>
    public class BaseCollection<T> : Collection<T>
    {
        public delegate void ChangedEventHandler<TItem>(object sender, ItemAddedEventArgs<TItem> e);

        public event ChangedEventHandler<T> ItemAdded;

        public event ChangedEventHandler<T> ItemRemoved;

        public void AddItem(T item)
        {
            Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            if (Contains(item))
                return;
            base.InsertItem(index, item);
            ItemAdded?.Invoke(this, new ItemAddedEventArgs<T>(item));
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            ItemRemoved?.Invoke(this, new ItemAddedEventArgs<T>(item));
        }
    }
}
