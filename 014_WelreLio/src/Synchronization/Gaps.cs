// Gap: the queue, cache, record and job names that LocalCoreQueue, LocalCoreCache and DataExchangeJob
// (WelreLio.Synchronization) use and that no file declares, in the namespaces they name, with only the members they call.
// WorkerQueue's Pause, Resume and IsPaused are called by 010 Client/FileSystemEventProcessor.2.cs (its MultiThreadedWorkerPool):
// while paused, items are still queued and none is handed on; each pause handle resumes once, so pauses are counted.
using System;
using System.Collections.Generic;
using System.Threading;
using WelreLio.Synchronization.Model.Entities;

namespace WelreLio.Synchronization.Interfaces
{
    public interface ICoreQueue
    {
        void Start(Action<QueueItem> handler);
        void Enqueue(QueueItem item, bool isHighPriority);
    }

    public interface ICoreCache
    {
    }
}

namespace WelreLio.Synchronization.Model.Entities
{
    public class QueueItem
    {
    }

    public class ObjectRecord
    {
        public Guid Id { get; set; }
    }

    public class ChangeRecord
    {
        public Guid Id { get; set; }
    }
}

namespace WelreLio.Synchronization.DataExchange
{
    public class BrainInfo
    {
        public Guid Id { get; set; }
    }

    public interface ISyncJob : IDataExchangeLoggable
    {
        Guid JobId { get; }
        BrainInfo Brain { get; }
        SyncWindow SyncWindow { get; }
    }
}

namespace WelreLio.Utilities
{
    /// <summary>Hands each enqueued item to the handler on one of its worker threads, in order per worker.</summary>
    public sealed class WorkerQueue<T>
    {
        private readonly Queue<T> _items = new Queue<T>();
        private readonly Action<T> _handler;

        public WorkerQueue(int workerCount, Action<T> handler)
        {
            _handler = handler;
            for (int i = 0; i < workerCount; i++)
            {
                new Thread(Work) { IsBackground = true }.Start();
            }
        }

        private int _pauseCount;

        public bool IsPaused
        {
            get { lock (_items) { return _pauseCount > 0; } }
        }

        public void Pause()
        {
            lock (_items)
            {
                _pauseCount++;
            }
        }

        public void Resume()
        {
            lock (_items)
            {
                _pauseCount--;
                Monitor.PulseAll(_items);
            }
        }

        public void Enqueue(T item)
        {
            lock (_items)
            {
                _items.Enqueue(item);
                Monitor.Pulse(_items);
            }
        }

        private void Work()
        {
            while (true)
            {
                T item;
                lock (_items)
                {
                    while (_items.Count == 0 || _pauseCount > 0)
                    {
                        Monitor.Wait(_items);
                    }
                    item = _items.Dequeue();
                }
                _handler(item);
            }
        }
    }

    /// <summary>A cache (a miss gives the default value) that keeps the most recently used entries (at most Capacity) and drops the least recently used.</summary>
    public sealed class LruCache<TKey, TValue>
    {
        private const int Capacity = 1000;
        private readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> _map = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
        private readonly LinkedList<KeyValuePair<TKey, TValue>> _order = new LinkedList<KeyValuePair<TKey, TValue>>();

        public void Set(TKey key, TValue value)
        {
            lock (_map)
            {
                if (_map.TryGetValue(key, out var node))
                {
                    _order.Remove(node);
                }
                else if (_map.Count >= Capacity)
                {
                    _map.Remove(_order.Last.Value.Key);
                    _order.RemoveLast();
                }
                _map[key] = _order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
            }
        }

        public TValue Get(TKey key)
        {
            lock (_map)
            {
                if (!_map.TryGetValue(key, out var node))
                {
                    return default;
                }
                _order.Remove(node);
                _order.AddFirst(node);
                return node.Value.Value;
            }
        }

        public TValue GetValueOrDefault(TKey key) => Get(key);
    }

    public static class SequentialGuid
    {
        private static long _last;

        /// <summary>A new Guid whose first eight bytes grow with time, so that Guids made later sort after earlier ones.</summary>
        public static Guid NewGuid()
        {
            long ticks = DateTime.UtcNow.Ticks;
            long stamp;
            long last;
            do
            {
                last = Interlocked.Read(ref _last);
                stamp = Math.Max(ticks, last + 1);
            }
            while (Interlocked.CompareExchange(ref _last, stamp, last) != last);

            byte[] bytes = Guid.NewGuid().ToByteArray();
            byte[] time = BitConverter.GetBytes(stamp);
            Array.Reverse(time);
            Array.Copy(time, 0, bytes, 0, 8);
            return new Guid(bytes);
        }
    }
}
