/*
 * Keeps items in a private List<T> and, on Dispose or DisposeAll, disposes each item that
 * implements IDisposable and then empties the list. Add and Clear are internal, so only code in
 * the same assembly fills or empties it; outside callers read it through Count, the indexer and a
 * non-generic enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio.Common
{
    public class DisposableList<T> : IEnumerable, IDisposable
    {
        List<T> items;

        public DisposableList()
            : base()
        {
            items = new List<T>();
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public int Count => items.Count;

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
        /// É um Fix libera tudo lista, portanto perde memória que poderia ser preservada
        /// por outras telas.
        /// </summary>
        public void DisposeAll()
        {
            // Items that do not implement IDisposable are skipped here, but the Clear below still
            // removes them.
            foreach (var entry in items)
            {
                if (entry is IDisposable item)
                {
                    item.Dispose();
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
