/*
 * Holds a list whose items can be read, indexed and enumerated publicly, while adding and clearing
 * stay inside the assembly; disposing the list disposes each item that implements IDisposable and
 * then empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Ixlerio.Common {
    public class DisposableList<T> : IEnumerable, IDisposable {
        public DisposableList() {
            items = new List<T>();
        }

        public IEnumerator GetEnumerator() {
            
            return ((IEnumerable)items).GetEnumerator();
        }
        
        public int Count {
            get {
                return items.Count;
            }
        }
        
        public T this[int index] {
            get {
                return items[index];
            }
            set {
                items[index] = value;
            }
        }
        
        internal void Add(T item) {
            items.Add(item);
        }
        
        internal void Clear() {
            items.Clear();
        }
        
        /// <summary>
        /// Items that do not implement IDisposable are skipped, and the list is emptied afterwards,
        /// so a second call disposes nothing.
        /// </summary>
        public void DisposeAll() {
            foreach (T item in items) {
                if (item is IDisposable) {
                    ((IDisposable)item).Dispose();
                }
            }
            
            items.Clear();
        }
        
        public void Dispose() {
            DisposeAll();
        }

        private List<T> items;
    }
}
