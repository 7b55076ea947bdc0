// Gap: Debouncer<T>, declared nowhere; called by Client/AttachmentSourceDirectoryVerifier.4.cs (new Debouncer<T>(1000, DoWork),
// AddWork(key, item)). Behaviour from its caller's comments: work added for the same key within the period is merged
// into one handler call, made once the key has been quiet for the period, with the last item added.
using System;
using System.Collections.Generic;
using System.Threading;

namespace WelreLio.Client
{
    public sealed class Debouncer<T>
    {
        private readonly int periodMilliseconds;
        private readonly Action<T> handler;
        private readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
        private readonly Dictionary<string, T> items = new Dictionary<string, T>();

        public Debouncer(int periodMilliseconds, Action<T> handler)
        {
            this.periodMilliseconds = periodMilliseconds;
            this.handler = handler;
        }

        public void AddWork(string key, T item)
        {
            lock (timers)
            {
                items[key] = item;
                if (timers.TryGetValue(key, out var timer))
                {
                    timer.Change(periodMilliseconds, Timeout.Infinite);
                }
                else
                {
                    timers[key] = new Timer(_ => Run(key), null, periodMilliseconds, Timeout.Infinite);
                }
            }
        }

        private void Run(string key)
        {
            T item;
            lock (timers)
            {
                if (!timers.TryGetValue(key, out var timer))
                {
                    return;
                }
                timer.Dispose();
                timers.Remove(key);
                item = items[key];
                items.Remove(key);
            }
            handler(item);
        }
    }
}
