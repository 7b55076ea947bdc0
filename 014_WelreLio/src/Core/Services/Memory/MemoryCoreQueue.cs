/*
 * Feeds queue items to a single handler through two worker queues, one for priority items and one
 * for the rest; Subscribe must run once before any Enqueue.
 */
using System;
using WelreLio.Core.Model.Records;
using WelreLio.Sys;
using WelreLio.Utilities;

namespace WelreLio.Core.Services.Memory {
    public sealed class MemoryCoreQueue : ICoreQueue {
        private WorkerQueue<QueueItem> normalQueue;
        private WorkerQueue<QueueItem> priorityQueue;

        public void Subscribe(Action<QueueItem> handler) {
            // A second Subscribe throws because normalQueue is already set; before Subscribe both
            // queues are null, so Enqueue fails with a null reference.
            if (normalQueue != null) {
                throw new Exception(string.Empty);
            }
            normalQueue = new WorkerQueue<QueueItem>(1, handler);
            priorityQueue = new WorkerQueue<QueueItem>(1, handler);
        }

        public void Enqueue(QueueItem item, bool priority) {
            if (priority) {
                priorityQueue.Enqueue(item);
                return;
            }
            normalQueue.Enqueue(item);
        }
    }
}
