/*
 * Wraps an existing List<T> as an IList<T> whose members lock the source list's
 * ICollection.SyncRoot before touching it, so they are serialized with any other code that locks
 * that same object. The wrapper keeps a reference to the list it is given, so changes made
 * directly on the source are seen here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio
{
    /// <summary>
    /// As lists não são thread safe....
    /// Uma solução hack....
    /// </summary>
    [Serializable]
    class SynchronizedList<T> : IList<T>
    {
        List<T> list;
        object syncRoot;

        internal SynchronizedList(List<T> source)
        {
            this.list = source;

            // The lock is the source's SyncRoot, not the wrapper, so several wrappers over one
            // list share the same lock.
            this.syncRoot = ((System.Collections.ICollection)source).SyncRoot;
        }

        #region Properties


        public int Count
        {
            get { lock (this.syncRoot) { return this.list.Count; } }
        }

        public bool IsReadOnly
        {
            // List<T> always reports false here, so no lock is taken.
            get { return ((ICollection<T>)this.list).IsReadOnly; }
        }

        #endregion

        #region Methods

        public void Add(T item)
        {
            lock (this.syncRoot) { this.list.Add(item); }
        }

        public void Clear()
        {
            lock (this.syncRoot) { this.list.Clear(); }
        }

        public bool Contains(T item)
        {
            lock (this.syncRoot) { return this.list.Contains(item); }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (this.syncRoot) { this.list.CopyTo(array, arrayIndex); }
        }

        public bool Remove(T item)
        {
            lock (this.syncRoot) { return this.list.Remove(item); }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The lock covers only creating the enumerator; the iteration that follows runs
            // outside it.
            lock (this.syncRoot) { return ((IEnumerable<T>)this.list).GetEnumerator(); }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            lock (this.syncRoot) { return ((IEnumerable<T>)this.list).GetEnumerator(); }
        }

        #endregion

        #region Indexed Access

        public T this[int index]
        {
            get { lock (this.syncRoot) { return (this.list[index]); } }
            set { lock (this.syncRoot) { this.list[index] = value; } }
        }

        public int IndexOf(T item)
        {
            lock (this.syncRoot) { return this.list.IndexOf(item); }
        }

        public void Insert(int index, T item)
        {
            lock (this.syncRoot) { this.list.Insert(index, item); }
        }

        public void RemoveAt(int index)
        {
            lock (this.syncRoot) { this.list.RemoveAt(index); }
        }

        #endregion
    }
}
