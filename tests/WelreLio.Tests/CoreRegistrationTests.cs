using System.Collections.Concurrent;
using TinyIoC;
using WelreLio.Core;
using WelreLio.Synchronization.Interfaces;
using WelreLio.Synchronization.Model.Entities;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreRegistrationTests
    {
        // The core's own registration, as the start hands it its core settings, fills the container: the settings are
        // the core's options, the start's services object (made on the container's resolver) resolves with the
        // registered resolver injected, and the core queue is one shared instance that hands each enqueued item to the
        // handler it was started with.
        [Fact]
        public void RegisterServices_ResolvesTheCoreServices()
        {
            TinyIoCContainer container = new TinyIoCContainer();
            var settings = new WelreLio._xxxxxx__x_xxxxx__xxx__.CoreStartOptions();
            CoreRegistration.RegisterServices(container, settings);
            IDependencyResolver resolver = container.Resolve<IDependencyResolver>();

            Assert.Same(settings, resolver.Resolve<CoreOptions>());

            Assert.NotNull(resolver.Resolve<WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer>());

            ICoreQueue queue = resolver.Resolve<ICoreQueue>();
            Assert.Same(queue, container.Resolve<ICoreQueue>());
            BlockingCollection<QueueItem> handled = new BlockingCollection<QueueItem>();
            queue.Start(handled.Add);
            QueueItem item = new QueueItem();
            queue.Enqueue(item, true);
            Assert.True(handled.TryTake(out QueueItem received, 5000));
            Assert.Same(item, received);
        }
    }
}
