/*
 * Keeps values in one concurrent dictionary and, in a second, the page number in which each key
 * was last written or read through Get. Set and Get stamp the key with _currentPage, and each Set
 * increments a write counter. When the counter reaches the threshold, Evict moves _currentPage
 * forward around a ring of size pages and removes every key stamped with the page just after the
 * new current one, which is the oldest slot in the ring. Removal and Clear dispose values that
 * implement IDisposable, and TryGetValue reads without restamping.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Ixlerio.Collections
{
    
    /// <summary>
    /// 高性能 LRU 缓存
    /// </summary>
    /// <typeparam name="TKey">Key 类型</typeparam>
    /// <typeparam name="TValue">Value 类型</typeparam>
    public class LruCache<TKey, TValue>
    {
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(typeof(LruCache<TKey, TValue>));
        
        // Key -> Value
        private ConcurrentDictionary<TKey, TValue> _values;
        
        // Key -> 访问计数 (0 ~ size-1)
        private ConcurrentDictionary<TKey, int> _pages;
        
        /// <summary>
        /// Number of page slots in the ring; _currentPage and the page stamps it produces stay
        /// within 0 to size-1.
        /// </summary>
        private readonly int _size; // 固定长度（size）
        /// <summary>
        /// Number of Set calls between evictions; the counter is compared with it after every
        /// write.
        /// </summary>
        private readonly int _threshold; // 阈值
        
        private int _currentPage; // 上一次扫描的 page
        private int _writeCount; // 当前未扫描计数
        
        public LruCache(int threshold, int size)
        {
            _values = new ConcurrentDictionary<TKey, TValue>();
            _pages = new ConcurrentDictionary<TKey, int>();
            _threshold = threshold;
            _size = size;
        }
        
        /// <summary>
        /// 返回当前缓存中的所有 key（线程安全）
        /// </summary>
        public List<TKey> GetKeys()
        {
            // Copies the keys of _values into a new list, so the caller can change the list
            // without touching the cache.
            return new List<TKey>(_values.Keys);
        }
        
        /// <summary>
        /// 将一个 key 重命名（值和计数一起搬走）
        /// </summary>
        public void Rename(TKey from, TKey to)
        {
            // 如果 from 不存在，直接返回
            TValue value;
            if (_values.TryRemove(from, out value))
            {
                // An entry already stored under the target key is replaced, and its old value is
                // not disposed.
                _values[to] = value;
            }
            
            int page;
            // The page stamp moves with the value, so the renamed entry keeps its age in the ring.
            if (_pages.TryRemove(from, out page))
            {
                _pages[to] = page;
            }
        }
        
        /// <summary>
        /// 更新某个 key 的访问计数为“最近访问”，取出对应的值
        /// </summary>
        public TValue Get(TKey key)
        {
            // 设置为当前最近访问的 page
            _pages[key] = _currentPage;
            // The stamp is written before the lookup; a key with no value makes the indexer throw
            // KeyNotFoundException.
            return _values[key];
        }
        
        /// <summary>
        /// 尝试获取缓存值（线程安全）
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            // Does not restamp the key, so an entry read only this way still ages and is evicted.
            return _values.TryGetValue(key, out value);
        }
        
        /// <summary>
        /// 添加或更新缓存
        /// </summary>
        public void Set(TKey key, TValue value)
        {
            // 写入缓存
            _values[key] = value;
            
            // 设置访问计数为当前最近一次扫描位置
            _pages[key] = _currentPage;
            
            // 本轮扫描前的写入计数
            _writeCount++;
            
            // With threshold 100, the 100th Set since the last eviction calls Evict, which resets
            // the counter to 0.
            if (_writeCount >= _threshold)
            {
                Evict();
            }
        }
        
        /// <summary>
        /// 移除缓存项
        /// </summary>
        internal void Remove(TKey key)
        {
            TValue value;
            _values.TryRemove(key, out value);
            // Only a value that was actually removed and implements IDisposable is disposed.
            if (value is IDisposable)
            {
                ((IDisposable)value).Dispose();
            }
            int page;
            _pages.TryRemove(key, out page);
        }
        
        /// <summary>
        /// 清空缓存
        /// </summary>
        public void Clear()
        {
            // Values are disposed before both maps are emptied, and the page counters restart at
            // 0.
            foreach (var value in _values.Values)
            {
                if (value is IDisposable)
                {
                    ((IDisposable)value).Dispose();
                }
            }
            _values.Clear();
            _pages.Clear();
            _currentPage = 0;
            _writeCount = 0;
        }
        
        /// <summary>
        /// 线程安全的去除不常用项
        /// </summary>
        private void Evict()
        {
            // 移动到下一个扫描 page
            _currentPage++;
            _writeCount = 0;
            
            // Wraps the ring, so for size 4 the current page runs 0, 1, 2, 3, 0 and so on.
            if (_currentPage == _size)
            {
                _currentPage = 0;
            }
            
            // 要删除的 page
            int expiredPage = (_currentPage + 1);
            // The page after the current one is the oldest slot. With size 4, keys stamped while
            // the current page was 0 are removed once the current page reaches 3. With size 1 both
            // values are 0, so every key is removed.
            if (expiredPage == _size)
            {
                expiredPage = 0;
            }
            
            // 找到需要删除的项
            List<TKey> expiredKeys = new List<TKey>();
            // Matching keys are collected first and removed afterwards, so the page map is not
            // changed while it is being scanned.
            foreach (var key in _pages.Keys)
            {
                if (_pages[key] == expiredPage)
                {
                    expiredKeys.Add(key);
                }
            }
            
            // 删除它们
            foreach (var key in expiredKeys)
            {
                Remove(key);
            }
        }
    }
}
