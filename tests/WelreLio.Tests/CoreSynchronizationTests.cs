using System;
using System.Collections.Generic;
using System.Threading;
using WelreLio.Core;
using WelreLio.Synchronization.Model.Entities;
using WelreLio.Synchronization.Services.Local;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreSynchronizationTests
    {
        // The sync queue hands each enqueued item, normal or high priority, to the handler it was started
        // with; starting it a second time is refused.
        [Fact]
        public void SyncQueueHandsEnqueuedItemsToTheHandlerAndStartsOnce()
        {
            var queue = new LocalCoreQueue();
            var handled = new List<QueueItem>();
            using var both = new CountdownEvent(2);
            queue.Start(item => { lock (handled) handled.Add(item); both.Signal(); });
            var normal = new QueueItem();
            var urgent = new QueueItem();

            queue.Enqueue(normal, false);
            queue.Enqueue(urgent, true);

            Assert.True(both.Wait(TimeSpan.FromSeconds(5)));
            Assert.Contains(normal, handled);
            Assert.Contains(urgent, handled);
            Assert.Throws<Exception>(() => queue.Start(item => { }));
        }
    }
}
