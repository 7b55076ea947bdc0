/*
 * Keeps thoughts, links and per-entity related-id lists in memory in three separate concurrent
 * stores keyed by Guid, with each Put paired to a Get on the same store.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model.Records;
using WelreLio.Sys;

namespace WelreLio.Core.Services.Memory {
    public sealed class MemoryCoreCache : ICoreCache {
        /// <summary>
        /// Keyed by the record's own Id, so putting a second record with the same Id writes to the
        /// same key as the first.
        /// </summary>
        public void PutThought(ThoughtRecord thought) {
            thoughts.Set(thought.Id, thought);
        }

        public ThoughtRecord GetThought(Guid thoughtId) {
            return thoughts.Get(thoughtId);
        }

        public void PutLink(LinkRecord link) {
            links.Set(link.Id, link);
        }

        public LinkRecord GetLink(Guid linkId) {
            return links.Get(linkId);
        }

        public void PutRelatedIds(Guid entityId, List<Guid> relatedIds) {
            relatedIdsByEntity.Set(entityId, relatedIds);
        }

        /// <summary>
        /// Reads through GetList rather than Get, unlike the thought and link lookups.
        /// </summary>
        public List<Guid> GetRelatedIds(Guid entityId) {
            return relatedIdsByEntity.GetList(entityId);
        }

        private readonly ConcurrentStore<Guid, ThoughtRecord> thoughts = new ConcurrentStore<Guid, ThoughtRecord>();
        private readonly ConcurrentStore<Guid, List<Guid>> relatedIdsByEntity = new ConcurrentStore<Guid, List<Guid>>();
        private readonly ConcurrentStore<Guid, LinkRecord> links = new ConcurrentStore<Guid, LinkRecord>();
    }
}
