/*
 * Holds items that any caller can count, index and enumerate, while only same-assembly code can
 * add or clear them. Disposing the collection disposes each item that implements IDisposable and
 * then empties it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Ixlerio.Containers
{
    public class DisposableCollection<T> : IEnumerable, IDisposable {
        private List<T> items;
        public DisposableCollection()
        {
            items = new List<T>();
        }
        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
        public int Count {
            get { return items.Count; }
        }
        public T this[int index] {
            get { return items[index];}
            set { items[index] = value; }
        }
        internal void Add(T item){
            items.Add(item);
        }
        internal void Clear(){
            items.Clear();
        }
        /// <summary>
        /// Items that are not disposable are skipped but still cleared, so a second call finds an
        /// empty list and does nothing.
        /// </summary>
        public void DisposeAll() {
            foreach (var item in items){
                if(item is IDisposable){
                    ((IDisposable)item).Dispose();
                }
            }
            items.Clear();
        }
        public void Dispose(){
            DisposeAll();
        }
    }
}
