using System;
using WelreLio.Client.Events.Handlers;
using WelreLio.Client.Integrity.Checks;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    // The brain's event handlers: an event for an entity that has no id yet removes that entity from the repository and
    // raises the handler's message; an entity with an id is left alone.
    public class ClientBrainEventHandlerTests
    {
        sealed class DeletionRecordEvents : BrainEventHandler<Tombstone> { }

        [Fact]
        public void EntityWithoutId_IsRemoved_AndTheMessageRaisedOnce()
        {
            var context = new IntegrityCheckContext();
            var handler = new DeletionRecordEvents();

            handler.Handle(context, new Tombstone { Id = Guid.Empty });
            handler.Handle(context, new Tombstone { Id = Guid.Empty });
            var kept = new Tombstone { Id = Guid.NewGuid() };
            handler.Handle(context, kept);

            Assert.True(context.Repository.IsDeleted<Tombstone>(Guid.Empty));
            Assert.False(context.Repository.IsDeleted<Tombstone>(kept.Id));
            Assert.Single(context.Messages);
        }
    }
}
