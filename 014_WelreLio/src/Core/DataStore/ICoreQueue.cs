/*
 * Work queue: callers add items, optionally as high priority, and ProcessQueue hands items to a
 * supplied callback.
 */
using System;
using WelreLio.Core.Brains.Common;

namespace WelreLio.Core.DataStore
{
    public interface ICoreQueue
    {
        void ProcessQueue(
            Action<IQueueWorkItem> process);

        void Enqueue(IQueueWorkItem workItem,
                     bool           highPriority);
    }
}
