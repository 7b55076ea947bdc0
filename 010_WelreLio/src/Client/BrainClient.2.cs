/*
 * Partial BrainClient methods fetch thought graphs, links, attachments and notes. They try the
 * local Cache first and call ___x_____xxx__x_x______ only for what the cache lacks. Remote results
 * that succeed are written back into Cache so later lookups hit it, while failed responses are
 * returned as they are and not stored. GetThoughtGraph runs EnsureConnectionOpen and
 * EnsureTablesCreated before reading the cache. Notes lookups by reference resolve their source
 * through GetThought or GetLink, which follow the same cache-first path.
 */
namespace WelreLio.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using WelreLio.Core;
    using WelreLio.Core.Models;
    using WelreLio.Core.Responses;

    public partial class BrainClient
    {
        /// <summary>
        /// Builds a label from the thought's name followed by its parents' names, or by its jumps'
        /// names when it has no parents. With neither, only the thought's own name is returned. The
        /// graph is fetched with makeActive false, so ActiveGraph is not changed by this lookup.
        /// </summary>
        private string GetThoughtNameWithParents(IThought thought)
        {
            var graphResponse = GetThoughtGraph(((EntityBase)thought).Id, false);

            List<IThought> relatedThoughts;

            if (graphResponse.Data.Parents.Count > 0)
            {
                relatedThoughts = graphResponse.Data.Parents;

            }
            else if (graphResponse.Data.Jumps.Count > 0)
            {
                relatedThoughts = graphResponse.Data.Jumps;

            }
            else
            {
                return thought.Name;
            }

            var relatedNames =
                string.Join("", relatedThoughts.Select(related => related.Name));

            return thought.Name + @"" + relatedNames;
        }

        public ThoughtGraphResponse GetThoughtGraph(Guid thoughtId, bool makeActive, bool forceRefresh = false)
        {
            ThoughtGraphResponse graphResponse = null;

            // forceRefresh turns caching off for both the Cache read and the flag passed to the
            // remote call.
            var useCache = CacheEnabled && !forceRefresh;

            // The connection and tables are prepared before Cache is queried below.
            EnsureConnectionOpen();

            EnsureTablesCreated();

            Graph.ThoughtGraph cachedGraph = Cache.GetThoughtGraph(thoughtId, makeActive, IncludeSiblings, false, true, useCache);

            if (cachedGraph != null)
            {
                graphResponse = ThoughtGraphResponse.FromGraph(cachedGraph);
            }

            // Reached when the cache returned no graph, so the graph is requested remotely.
            if (graphResponse == null)
            {
                graphResponse = ___x_____xxx__x_x______.GetThoughtGraph(Cache.Settings.BrainId, thoughtId, makeActive, IncludeSiblings, useCache, true);
            }

            if (!graphResponse.Succeeded())
            {
                return graphResponse;
            }

            // The data is stored even when it came from the cache.
            Cache.Store(graphResponse.Data);

            // ActiveGraph is replaced only when makeActive is set and thoughtId matches the Id of
            // _x_x_x_xx_x__xxx__xx__x. Otherwise the fetch leaves ActiveGraph as it was.
            if (_x_x_x_xx_x__xxx__xx__x != null && ((EntityBase)_x_x_x_xx_x__xxx__xx__x).Id == thoughtId && makeActive)
            {
                ActiveGraph = graphResponse.Data;
            }

            return graphResponse;
        }

        public LinksResponse GetLinks(IEnumerable<Guid> linkIds)
        {
            // Every requested id starts as missing, and duplicates in linkIds collapse. For
            // example, ids A, B and C with A and C cached leave only B for the remote request.
            HashSet<Guid> missingIds = new HashSet<Guid>(linkIds);

            List<Link> links = new List<Link>();

            links.AddRange(Cache.GetLinks(missingIds));

            foreach (Link link in links)
            {
                missingIds.Remove(((EntityBase)link).Id);
            }

            // The whole request was served from the cache, so no remote call is made.
            if (missingIds.Count == 0)
            {
                return LinksResponse.FromLinks(links);
            }

            var linksResponse = ___x_____xxx__x_x______.GetLinks(_x_xx______xx_x_x_xxxx_, missingIds);

            if (!linksResponse.Succeeded())
            {
                // On failure the links already found in the cache are dropped and the failing
                // response is returned.
                return linksResponse;
            }

            Cache.Store(linksResponse.Links);

            // The result lists the cached links first, then the fetched ones.
            links.AddRange(linksResponse.Links);

            return LinksResponse.FromLinks(links);
        }

        public LinkResponse GetLink(Guid linkId)
        {
            Link cachedLink = null;

            cachedLink = Cache.GetLink(linkId);

            if (cachedLink != null)
            {
                return LinkResponse.FromLink(cachedLink);
            }

            var linkResponse = ___x_____xxx__x_x______.GetLink(_x_xx______xx_x_x_xxxx_, linkId);

            // Only a successful response with a non-null link is cached, but the response is
            // returned either way.
            if ((linkResponse.Succeeded()) && linkResponse.Link != null)
            {
                Cache.Store(linkResponse.Link);
            }

            return linkResponse;
        }

        public ValueResponse<string> GetNotes(ClientModels.SourceReference sourceReference)
        {
            // source stays null for any SourceType other than Thought or Link, and that null is
            // passed on to GetNotes.
            IAttachmentSource source = null;

            if (sourceReference.SourceType == Attachment.SourceKind.Thought)
            {
                source = GetThought(sourceReference.SourceId).Thought;
            }
            else if (sourceReference.SourceType == Attachment.SourceKind.Link)
            {
                source = GetLink(sourceReference.SourceId).Link;
            }

            return ___x_____xxx__x_x______.GetNotes(_x_xx______xx_x_x_xxxx_, source);
        }

        public ValueResponse<string> GetNotes(IAttachmentSource source)
        {
            return ___x_____xxx__x_x______.GetNotes(_x_xx______xx_x_x_xxxx_, source);
        }
        
        public ValueResponse<string> GetAttachmentContent(Guid sourceId, Guid attachmentId)
        {
            return ___x_____xxx__x_x______.GetAttachmentContent(_x_xx______xx_x_x_xxxx_, sourceId, attachmentId);
        }

        public IAttachment GetAttachment(Guid attachmentId)
        {
            IAttachment cachedAttachment = null;

            cachedAttachment = Cache.GetAttachment(attachmentId);

            if (cachedAttachment != null)
            {
                return cachedAttachment;
            }

            var attachmentResponse = ___x_____xxx__x_x______.GetAttachment(_x_xx______xx_x_x_xxxx_, attachmentId);

            // Only the first attachment in the response is stored.
            if (attachmentResponse.Succeeded() && attachmentResponse.Data.Attachments != null && attachmentResponse.Data.Attachments.Count > 0)
            {
                Cache.Store(attachmentResponse.Data.Attachments.FirstOrDefault());
            }

            // The result is read back from Cache, so a failed fetch or an empty response gives
            // whatever the cache holds for the id, which is what the miss check above saw.
            return Cache.GetAttachment(attachmentId);
        }

        private Attachment.SourceKind GetSourceKind(Guid sourceId)
        {
            // Any failed GetThought result, not only a missing thought, makes the source count as
            // a Link.
            if (GetThought(sourceId).Succeeded())
            {
                return Attachment.SourceKind.Thought;
            }
            else
            {
                return Attachment.SourceKind.Link;
            }
        }
    }
}
