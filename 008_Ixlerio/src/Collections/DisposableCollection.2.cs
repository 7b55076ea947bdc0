/*
 * A list-backed collection whose Dispose disposes every element that implements IDisposable and
 * then empties the list. Only code in the same assembly can add or clear elements, while outside
 * code can read, index, replace and enumerate them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio.Collections
{
    public class DisposableCollection<T> : IEnumerable, IDisposable
    {
        private List<T> items;
        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
        public DisposableCollection()
        {
            items = new List<T>();
        }
        public int Count
        {
            get
            {
                return items.Count;
            }
        }
        public T this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }
        internal void Add(T item)
        {
            items.Add(item);
        }

        internal void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Elements that don't implement IDisposable are skipped but still cleared away, so a
        /// second call finds an empty list and disposes nothing.
        /// </summary>
        public void DisposeAll()
        {
            foreach (var item in items)
            {
                if (item is IDisposable)
                {
                    (item as IDisposable).Dispose();
                }
            }
            this.items.Clear();
        }

        public void Dispose()
        {
            this.DisposeAll();
        }
    }
}
