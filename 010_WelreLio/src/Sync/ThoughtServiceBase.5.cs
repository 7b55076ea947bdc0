/*
 * Serves thought and link lookups for the current OwnerId, checking the Tab cache first and
 * falling back to Repository for anything not cached. Links loaded through ExpandThoughts, and
 * through LoadLink when caching is on, are written back into Tab so later lookups can find them
 * there. Attachment methods work out which thought or link a query refers to and then pass it to
 * Repository.
 */
using System;
using System.Collections.Generic;
using BrainModels = WelreLio.__xx__x__x_x__xxxxxx_x_x.BrainModels;
using Result = WelreLio.__xx__x__x_x__xxxxxx_x_x.Result;

namespace WelreLio.Sync
{
    public abstract partial class ThoughtServiceBase
    {
        public Result.GraphView ExpandThoughts(
            IEnumerable<Guid> ids)
        {
            // The HashSet drops duplicate ids, so each id is looked up at most once.
            var remaining = new HashSet<Guid>(ids);

            var nodes = new List<BrainModels.Node>();
            nodes.AddRange(Tab.GetNodes(remaining));

            // Removing cache hits leaves only the ids that still need loading; for example, asking
            // for three ids with two cached sends one id to Repository.
            foreach (var node in nodes)
                remaining.Remove(node.Id);
            if (remaining.Count == 0)
                return Result.GraphView.FromNodes(nodes);

            var loaded = Repository.LoadLinks(
                OwnerId, remaining);
            // On a failed load, the failed result is returned and the cached nodes found so far
            // are discarded.
            if (!loaded.Succeeded())
                return loaded;

            // Newly loaded links are cached before they are added to the view.
            Tab.Store(loaded.Links);
            nodes.AddRange(loaded.Links);
            return Result.GraphView.FromNodes(nodes);
        }

        public Result.LinkLookup
                LoadLink(
            Guid linkId, bool useCache = true)
        {

            BrainModels.Node? cached = null;
            if (useCache)
            {
                cached = Tab.GetLink(linkId);
                if (cached is not null)
                    return Result.LinkLookup.FromLink(cached);
            }

            var lookup = Repository.LoadLink(
                OwnerId, linkId);
            // With useCache false, the result is neither read from nor written to Tab.
            if (useCache && lookup.Succeeded() && lookup.Link is not null)
                Tab.Store(lookup.Link);

            return lookup;
        }

        public BrainModels.Node?
            FindLinkBetween(Guid firstThoughtId,
                            Guid secondThoughtId,
            out bool reversed)
        {

            var lookup = Repository.FindLinkBetween(
                OwnerId,
                firstThoughtId,
                secondThoughtId,
                out reversed
            );
            // A failed lookup gives the same null as a missing link, so callers cannot tell the
            // two apart; reversed still holds whatever Repository set.
            if (!lookup.Succeeded())
                return null;
            return lookup.Link;
        }

        public Result.Box<string>
                GetAttachmentUrl(
            AttachmentQuery.Source source)
        {
            BrainModels.IAttachmentSource? attachmentSource = null;
            // For any other Kind, attachmentSource stays null and is still passed to Repository.
            if (source.Kind == BrainModels.Attachment.CalendarQuery.Thought)
                attachmentSource = LoadThought(source.Id)
                    .Thought;
            else if (source.Kind == BrainModels.Attachment.CalendarQuery
                .Link)
                attachmentSource = LoadLink(
                    source.Id, true).Link;
            return Repository.GetAttachmentUrl(
                OwnerId,
                attachmentSource
            );
        }

        public Result.Box<string>
                GetAttachmentUrl(
            BrainModels.IAttachmentSource attachmentSource)
        {
            return Repository.GetAttachmentUrl(
                OwnerId,
                attachmentSource
            );
        }

        public Result.Box<string>
            ReadAttachmentBetween(Guid firstThoughtId, Guid secondThoughtId)
        {
            return Repository.ReadAttachmentBetween(
                OwnerId,
                firstThoughtId,
                secondThoughtId);
        }

        private BrainModels.Attachment.CalendarQuery
             DetermineSourceKind(
            Guid sourceId)
        {
            // Any failure to load a thought, not just a missing one, is treated as a Link.
            if (!LoadThought(sourceId)
                    .Succeeded())
                return BrainModels.Attachment.CalendarQuery.Link;
            return BrainModels.Attachment.CalendarQuery.Thought;
        }
    }
}
