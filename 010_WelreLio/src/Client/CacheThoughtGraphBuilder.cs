/*
 * Serves the queries of the ThoughtGraphBuilder base class from in-memory caches instead of
 * storage. The caller passes in concurrent dictionaries of thoughts, links and resolved
 * attachments. It also passes two index maps, one from thought id to link ids and one from source
 * id to attachment ids, and the builder reads all of these in place. Load state and type lookups
 * go to the BrainGraph it was built for. Where a method takes canBePartial, ids missing from a
 * cache are skipped when it is true and raise an exception when it is false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using CalsaVia;
using WelreLio.Core;
using WelreLio.Core.Analytics;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Serialization;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public class CacheThoughtGraphBuilder : ThoughtGraphBuilder
    {
        private readonly BrainGraph brainGraph;
        private readonly ConcurrentDictionary<Guid, Thought> thoughtCache = new ConcurrentDictionary<Guid, Thought>();
        private readonly ConcurrentDictionary<Guid, Link> linkCache = new ConcurrentDictionary<Guid, Link>();
        private readonly ConcurrentDictionary<Guid, ResolvedAttachment> resolvedAttachmentCache = new ConcurrentDictionary<Guid, ResolvedAttachment>();
        private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> thoughtIdToLinkIds = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>>();
        private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> sourceIdToAttachmentIds = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>>();

        /// <summary>
        /// Keeps only child links with the regular, next-sibling or jump meaning whose A end is any
        /// id in the parent set, not only the current parent, and materializes each filtered set
        /// before adding it to the result.
        /// </summary>
        protected override List<Link> GetChildLinksByParentIds(HashSet<Guid> parentIds, bool canBePartial)
        {
            var childIds = new HashSet<Guid>();
            var childLinks = new List<Link>();

            foreach (var parentId in parentIds)
            {
                foreach (var link in GetLinksByThoughtId(parentId, canBePartial).Where(l =>
           (l.Meaning == LinkMeaning.RegularLink
            || l.Meaning == LinkMeaning.NextSibling
            || l.Meaning == LinkMeaning.Jump)
            && l.Relation == LinkRelation.Child
            && parentIds.Contains(l.ThoughtIdA)).ToList())
                {
                    childIds.Add(link.ThoughtIdB);    // child thought
                    childLinks.Add(link);
                }
            }

            return childLinks;
        }

        public CacheThoughtGraphBuilder(ConcurrentDictionary<Guid, Thought> thoughtCache, ConcurrentDictionary<Guid, Link> linkCache, ConcurrentDictionary<Guid, ResolvedAttachment> resolvedAttachmentCache, ConcurrentDictionary<Guid, ConcurrentSet<Guid>> thoughtIdToLinkIds, ConcurrentDictionary<Guid, ConcurrentSet<Guid>> sourceIdToAttachmentIds, BrainGraph brainGraph)
            : base(brainGraph.Brain.Id)

        {
            this.brainGraph = brainGraph;
            this.thoughtCache = thoughtCache;
            this.linkCache = linkCache;
            this.resolvedAttachmentCache = resolvedAttachmentCache;
            this.thoughtIdToLinkIds = thoughtIdToLinkIds;
            this.sourceIdToAttachmentIds = sourceIdToAttachmentIds;
        }

        protected override bool IsThoughtAvailable(Guid thoughtId, bool includeSiblings)
        {
            return brainGraph.IsThoughtLoaded(thoughtId, includeSiblings);
        }

        /// <summary>
        /// Ids absent from the thought cache are dropped without error, so the list can be shorter
        /// than the input set.
        /// </summary>
        protected override List<Thought> GetThoughts(HashSet<Guid> thoughtIds)
        {
            var thoughts = new List<Thought>();
            foreach (var i in thoughtIds)
            {
                Thought t = null;
                if (thoughtCache.TryGetValue(i, out t))
                {
                    thoughts.Add(t);
                }
            }
            return thoughts;
        }

        protected override List<Link> GetLinksByThoughtId(Guid thoughtId, bool canBePartial)
        {
            var links = new List<Link>();
            // GetOrAdd stores an empty id set for a thought with no links, so asking about an
            // unknown thought adds an entry to the shared index.
            var linkIds = thoughtIdToLinkIds.GetOrAdd(thoughtId, new ConcurrentSet<Guid>());

            var isDone = false;
            // If enumerating the id set throws InvalidOperationException, the links gathered so
            // far are cleared and the pass starts over, so the result comes from one complete
            // pass. The plain Exception for a missing link is not caught here and leaves the
            // method.
            while (!isDone)
            {
                try
                {
                    foreach (var linkId in linkIds)
                    {
                        Link l = null;
                        if (linkCache.TryGetValue(linkId, out l))
                        {
                            links.Add(l);
                        }
                        else if (!canBePartial)
                        {
                            throw new Exception("Expected Link with ID [" + linkId + "] to be in cache.");
                        }
                    }
                    isDone = true;
                }
                catch (InvalidOperationException)
                {
                    links.Clear();
                }
            }
            return links;
        }

        protected override List<Attachment> GetAttachmentsByThoughtId(Guid thoughtId, bool canBePartial)
        {
            var attachments = new List<Attachment>();
            ConcurrentSet<Guid> attachmentIds;
            // Unlike the link lookup, an unknown source id returns an empty list without adding to
            // the index, and there is no retry around the enumeration.
            if (!sourceIdToAttachmentIds.TryGetValue(thoughtId, out attachmentIds))
            {
                return attachments;
            }

            foreach (var attachmentId in attachmentIds)
            {
                ResolvedAttachment ra = null;
                if (resolvedAttachmentCache.TryGetValue(attachmentId, out ra))
                {
                    attachments.Add(ra.Attachment);
                }
                else if (!canBePartial)
                {
                    throw new Exception("Expected Attachment with ID [" + attachmentId + "] to be in cache.");
                }
            }
            return attachments;
        }

        protected override bool IsTypeHiddenAsParent(Guid typeId)
        {
            // Consider this type as hidden if it has the "IsHidden" field defined, and checked for welrelio type.
            var type = brainGraph.ThoughtTypeTree.GetItem(typeId);
            // A type missing from the tree is logged and treated as not hidden; a found type is
            // hidden only when the field is present with a DecimalValue of exactly 1, so 0 or 2
            // both count as shown.
            if (type != null)
            {
                if (type.Fields.ContainsKey(thoughtTypeIsHiddenFieldDefinitionId) && type.Fields[thoughtTypeIsHiddenFieldDefinitionId].DecimalValue == 1)
                {
                    return true;
                }
            }
            else
            {
                logger.Warn(LogMessage.Create($"Type not in ThoughtTypeTree: {typeId}"));
            }
            return false;
        }

        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.CacheThoughtGraphBuilder");
    }
}
