using System.Collections;
using System.Collections.Generic;
using System;


namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
    public class DisposableCollection<T> : IEnumerable, IDisposable
    {
        private List<T> _items;

        public DisposableCollection()
        {
            _items = new List<T>();
        }

        public IEnumerator GetEnumerator() => (IEnumerator)_items.GetEnumerator();

        public int __x___xx_x_x_x_x_x_x_xx_ => _items.Count;

        public T this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        internal void __xx_xx_xxx__xxx_x_____x(T item) =>
            _items.Add(item);

        internal void ____xxxxxxxxx_xx_x__xx()
        {
            _items.Clear();
        }

        public void __x_xxxxxx_x_x__xxx()
        {
            foreach (var item in _items)
            {
                if (item is IDisposable)
                {
                    ((IDisposable)item).Dispose();
                }
            }
            _items.Clear();
        }

        public void Dispose()
        {
            __x_xxxxxx_x_x__xxx();
        }
    }
}
