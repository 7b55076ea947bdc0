using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio.PluginCore
{
    public class ItemCollection<T> : IEnumerable, IDisposable
    {
        private List<T> items;

        public ItemCollection()
        {
            items = new List<T>();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public Int32 Count { get { return items.Count; } }

        public T this[Int32 index] { get { return items[index]; } set { items[index] = value; } }

        internal void AddItem(T item)
        {
            items.Add(item);
        }

        internal void ClearItems()
        {
            items.Clear();
        }

        public void DisposeAll()
        {
            foreach (var i in items) {
                if (i is IDisposable) {
                    (i as IDisposable).Dispose();
                }
            }
            items.Clear();
        }

        public void Dispose()
        {
            DisposeAll();
        }
    }
}
