/*
 * Holds a private list of items that callers can count, index and enumerate, while only code in
 * the same assembly can add or clear entries. Disposing the collection disposes each stored item
 * that implements IDisposable and then empties the list, so the same instance can be filled again
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixlerio.Data
{
    public class ItemCollection<TItem> : IEnumerable, IDisposable
    {
        private List<TItem> items;

        public ItemCollection()
        {
            this.items = new List<TItem>();
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public TItem this[int index]
        {
            get
            {
                return this.items[index];
            }
            set
            {
                this.items[index] = value;
            }
        }

        internal void AddItem(TItem item)
        {
            this.items.Add(item);
        }

        internal void ClearItems()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Items that are not IDisposable are skipped here but still removed by the Clear below; if
        /// an item's Dispose throws, the loop stops and the list keeps all its entries.
        /// </summary>
        public void DisposeItems()
        {
            // dispose of stored items that are IDisposable
            foreach (var item in items)
            {
                if (item is IDisposable disposableItem)
                {
                    disposableItem.Dispose();
                }
            }
            items.Clear();
        }

        public void Dispose()
        {
            DisposeItems();
        }
    }
}
