using System;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio.Core.Model;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreScrambledBusTests
    {
        // A brain refresh's parameters: a deleted link evicts the link, a deleted attachment also asks for all content
        // again; one entity is evicted once however often it is named; a fresh set carries no change.
        [Fact]
        public void BusParams_DeletedEntities_AreEvicted_OncePerId_AndAttachmentsRefreshContent()
        {
            var brainId = Guid.NewGuid();
            var busParams = BusParams.Create(brainId);
            Assert.False(busParams.HasChanges());

            var link = new Tombstone { Id = Guid.NewGuid(), Type = Tombstone.EntityType.Link };
            busParams.AddDeletedEntity(link);
            busParams.WithLinks(link.Id);

            var eviction = Assert.Single(busParams.Links);
            Assert.True(eviction.Delete);
            Assert.False(busParams.NeedsContentRefresh);
            Assert.True(busParams.HasChanges());

            busParams.AddDeletedEntity(new Tombstone { Id = Guid.NewGuid(), Type = Tombstone.EntityType.Attachment });
            Assert.True(busParams.NeedsContentRefresh);
            Assert.True(busParams.NeedsContentRefreshFor(Guid.NewGuid()));
        }

        // Evictions sent by the server come over as they are: the thoughts with their delete flags, the sources whose
        // content must be read again, the refresh flags.
        [Fact]
        public void BusParams_FromEvictor_TakesTheServersEvictions()
        {
            var thoughtId = Guid.NewGuid();
            var sourceId = Guid.NewGuid();
            var dto = new Vulcan.Model.Orion.EvictorDto { BrainId = Guid.NewGuid(), NeedsTagsRefresh = true };
            dto.Thoughts.Add(new Vulcan.Model.Orion.EvictorDto.EntityEvictionDto { Id = thoughtId, Delete = true });
            dto.SourceIdsNeedingContentRefresh.Add(sourceId);

            var busParams = BusParams.FromEvictor(dto);

            Assert.Equal(dto.BrainId, busParams.BrainId);
            Assert.True(busParams.Thoughts.Single(t => t.Id == thoughtId).Delete);
            Assert.True(busParams.NeedsContentRefreshFor(sourceId));
            Assert.False(busParams.NeedsContentRefreshFor(Guid.NewGuid()));
            Assert.True(busParams.NeedsTagsRefresh);
        }

        // A posted brain refresh reaches the early listeners first, then the late ones, with the same parameters.
        [Fact]
        public void BusEvents_PostBrainRefresh_ReachesEarlyThenLateListeners()
        {
            var seen = new System.Collections.Generic.List<string>();
            var args = new BrainBusEventArgs(BusParams.Create(Guid.NewGuid()).WithTagsRefresh());
            EventHandler<BrainBusEventArgs> late = (s, e) => seen.Add("late:" + (e == args));
            EventHandler<BrainBusEventArgs> early = (s, e) => seen.Add("early:" + (e == args));
            BusEvents.BrainRefreshLate += late;
            BusEvents.BrainRefresh += early;
            try
            {
                BusEvents.PostBrainRefresh(args);
            }
            finally
            {
                BusEvents.BrainRefresh -= early;
                BusEvents.BrainRefreshLate -= late;
            }

            Assert.Equal(new[] { "early:True", "late:True" }, seen);
        }
    }
}
