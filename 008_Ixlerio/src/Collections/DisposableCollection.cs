/*
 * Holds a list of items that only this assembly can add or clear, and exposes them to anyone by
 * index and non-generic enumeration. On Dispose or DisposeAll it disposes each item that
 * implements IDisposable, then empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Ixlerio.Collections {
    public  class DisposableCollection<T> : IEnumerable, IDisposable{

        private List<T> _items;
        public DisposableCollection() {
            _items = new List<T>();
        }
        public System.Collections.IEnumerator GetEnumerator() {
            return _items.GetEnumerator() ;
        }

        public int Count {
            get {
                return _items.Count;
            }
        }

        public T this[int index] {
            get {
                return (T)_items[index];
            }
            set {
                _items[index] = value;
            }
        }
        internal void Add(T item) {
            _items.Add(item);
        }
        internal void Clear() {
            _items.Clear();
        }

        /// <summary>
        /// Items that do not implement IDisposable are skipped, and the list is cleared either way,
        /// so a second call finds nothing to dispose.
        /// </summary>
        public void DisposeAll() {
            foreach (var item in _items)
            { if (item as IDisposable != null) ((IDisposable)item).Dispose(); }
            _items.Clear();
        }
        public void Dispose() {
            DisposeAll();
        }
    }
}
