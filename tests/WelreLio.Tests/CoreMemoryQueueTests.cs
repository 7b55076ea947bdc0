using System;
using System.Collections.Concurrent;
using WelreLio.Core.Model.Records;
using WelreLio.Core.Services;
using WelreLio.Core.Services.Memory;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreMemoryQueueTests
    {
        // The in-memory core queue hands what is enqueued, on its normal and on its priority queue, to the handler it was
        // subscribed with; it takes one handler only.
        [Fact]
        public void Enqueue_HandsNormalAndPriorityItemsToTheHandler_AndASecondSubscribeThrows()
        {
            ICoreQueue queue = new MemoryCoreQueue();
            BlockingCollection<QueueItem> handled = new BlockingCollection<QueueItem>();
            queue.Subscribe(handled.Add);

            QueueItem normal = new QueueItem();
            QueueItem urgent = new QueueItem();
            queue.Enqueue(normal, false);
            queue.Enqueue(urgent, true);

            Assert.True(handled.TryTake(out QueueItem first, 5000));
            Assert.True(handled.TryTake(out QueueItem second, 5000));
            Assert.Contains(normal, new[] { first, second });
            Assert.Contains(urgent, new[] { first, second });

            Assert.Throws<Exception>(() => queue.Subscribe(handled.Add));
        }
    }
}
