namespace Ixlerio
{
    [System.Serializable]
    class SynchronizedList<T> : System.Collections.Generic.IList<T>
    {
        private System.Collections.Generic.List<T> items;
        private System.Object syncRoot;

        internal SynchronizedList(System.Collections.Generic.List<T> list)
        {
            items = list;
            syncRoot = ((System.Collections.ICollection)list).SyncRoot;
        }

        public System.Int32 Count { get { lock (syncRoot) { return items.Count; } } }
        public System.Boolean IsReadOnly { get { return ((System.Collections.Generic.ICollection<T>)items).IsReadOnly; } }

        public void Add(T item) { lock (syncRoot) items.Add(item); }
        public void Clear() { lock (syncRoot) items.Clear(); }
        public System.Boolean Contains(T item) { lock (syncRoot) return items.Contains(item); }
        public void CopyTo(T[] array, System.Int32 arrayIndex) { lock (syncRoot) items.CopyTo(array, arrayIndex); }
        public System.Boolean Remove(T item) { lock (syncRoot) return items.Remove(item); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { lock (syncRoot) return (System.Collections.IEnumerator)items.GetEnumerator(); }
        System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator() { lock (syncRoot) return ((System.Collections.Generic.IEnumerable<T>)items).GetEnumerator(); }

        public T this[System.Int32 index] { get { lock (syncRoot) return items[index]; } set { lock (syncRoot) items[index] = value; } }
        public System.Int32 IndexOf(T item) { lock (syncRoot) return items.IndexOf(item); }
        public void Insert(System.Int32 index, T item) { lock (syncRoot) items.Insert(index, item); }
        public void RemoveAt(System.Int32 index) { lock (syncRoot) items.RemoveAt(index); }
    }
}
