using System.Collections.Generic;

namespace Ixlerio.View
{
    /// <summary>
    /// A small thread-safe cache that holds at most capacity entries. When it is full, the oldest
    /// 1/trimDivisor of the entries are dropped before the new one is added.
    /// </summary>
    public class SimpleCache<TKey, TValue>
    {
        private readonly int _capacity;
        private readonly int _trimDivisor;
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly LinkedList<TKey> _order = new LinkedList<TKey>();

        public SimpleCache(int capacity, int trimDivisor)
        {
            _capacity = capacity;
            _trimDivisor = trimDivisor < 1 ? 1 : trimDivisor;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out value);
            }
        }

        public void Set(TKey key, TValue value)
        {
            lock (_values)
            {
                if (!_values.ContainsKey(key))
                {
                    if (_values.Count >= _capacity)
                    {
                        int drop = System.Math.Max(1, _values.Count / _trimDivisor);
                        for (int i = 0; i < drop && _order.First != null; i++)
                        {
                            _values.Remove(_order.First.Value);
                            _order.RemoveFirst();
                        }
                    }
                    _order.AddLast(key);
                }
                _values[key] = value;
            }
        }
    }
}
