/*
 * Reads thoughts, links and attachments through a cache first, falling back to calls on
 * _x_x___xxxx_xxxx_xx___ and storing successful results back into _cache. GetGraph skips the cache
 * when cache mode is off or force is set, and can also replace _currentGraph. Link lookups fetch
 * only the ids the cache lacks and merge both sets into one response. Source and attachment
 * content calls always go to _x_x___xxxx_xxxx_xx___ without caching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Responses;
using WelreLio.Client.Requests;

namespace WelreLio.Client
{
    public partial class BrainProxy1_9
    {
        /// <summary>
        /// Builds a label from a thought's neighbours, preferring children over parents. For
        /// example, thought A with children B and C gives "A-&gt;B, C". A failed fetch or a thought
        /// with no neighbours gives just the name.
        /// </summary>
        string LookupText(Thought text)
        {
            // Siblings are not requested and force is false, so a cached graph can answer this.
            ThoughtGraphResponse details = GetGraph(text.Id, false, false);
            if (!details.IsSuccess() || details.Data == null)
            {
                return text.Name;
            }
            List<Thought> next;
            if (details.Data.Children.Count > 0)
            {
                next = details.Data.Children;
            }
            else if (details.Data.Parents.Count > 0)
            {
                next = details.Data.Parents;
            }
            else
            {
                return text.Name;
            }
            var results = string.Join(", ", next.Select(n => n.Name));
            return text.Name + "->" + results;
        }

        public ThoughtGraphResponse GetGraph(Guid id, bool includeSiblings, bool force = false)
        {
            ThoughtGraphResponse results = null;
            // The same flag controls both the cache lookup and the fetch call, so force bypasses
            // caching on both paths.
            bool useCache = _cacheMode && !force;
            _CheckResetAttempts();
            _CheckResetScopedGetDataAttempts();
            ThoughtGraph.Snapshot cached = _cache.TryGetGraph(id, includeSiblings, _includeHidden, false, true, useCache);
            if (cached != null)
            {
                results = ThoughtGraphResponse.FromSnapshot(cached);
            }
            if (results == null)
            {
                results = _x_x___xxxx_xxxx_xx___.GetGraph(_cache.Options.GraphScope, id, includeSiblings, _includeHidden, useCache, true);
            }
            if (!results.IsSuccess())
            {
                return results;
            }
            // Graphs served from the cache are stored again too, not only fetched ones.
            _cache.Store(results.Data);
            // Only a sibling-inclusive graph for the current thought replaces _currentGraph. If
            // there is no current thought, the null-conditional makes the comparison false.
            if (_xxxx_xx____x_xxx_xx?.Id == id && includeSiblings)
            {
                _currentGraph = results.Data;
            }
            return results;
        }

        public LinksResponse GetLinks(IEnumerable<Guid> linkIds)
        {
            // The set removes duplicate ids. An empty input finds nothing missing and returns an
            // empty result without any fetch.
            HashSet<Guid> missing = new HashSet<Guid>(linkIds);
            List<Link> links = new List<Link>();
            links.AddRange(_cache.GetLinks(missing));
            foreach (Link link in links)
            {
                missing.Remove(link.Id);
            }
            if (missing.Count == 0)
            {
                return LinksResponse.FromLinks(links);
            }
            // Only the missing ids are requested, so the result does not repeat links already
            // taken from the cache.
            LinksResponse response = _x_x___xxxx_xxxx_xx___.GetLinks(___x__x_xxxx__x__xxx__x_, missing);
            // On failure, the links already found in the cache are dropped and only the failed
            // response is returned.
            if (!response.IsSuccess())
            {
                return response;
            }
            _cache.Store(response.Links);
            links.AddRange(response.Links);
            return LinksResponse.FromLinks(links);
        }

        public LinkResponse GetLink(Guid linkId)
        {
            Link link = _cache.GetLink(linkId);
            if (link != null)
            {
                return LinkResponse.FromLink(link);
            }
            LinkResponse response = _x_x___xxxx_xxxx_xx___.GetLink(___x__x_xxxx__x__xxx__x_, linkId);
            if (response.IsSuccess() && response.Link != null)
            {
                _cache.Store(response.Link);
            }
            return response;
        }

        public Result<string> GetSourceContent(SourceContentRequest request)
        {
            IAttachmentSource source = null;
            // Any other source kind leaves source null, and that null is passed on to the content
            // call.
            if (request.SourceType == Attachment.SourceKind.Thought)
            {
                source = GetThought(request.SourceId).Thought;
            }
            else if (request.SourceType == Attachment.SourceKind.Link)
            {
                source = GetLink(request.SourceId).Link;
            }
            return _x_x___xxxx_xxxx_xx___.GetSourceContent(___x__x_xxxx__x__xxx__x_, source);
        }

        public Result<string> GetSourceContent(IAttachmentSource source)
        {
            return _x_x___xxxx_xxxx_xx___.GetSourceContent(___x__x_xxxx__x__xxx__x_, source);
        }

        public Result<string> GetAttachmentContent(Guid sourceId, Guid attachmentId)
        {
            return _x_x___xxxx_xxxx_xx___.GetAttachmentContent(___x__x_xxxx__x__xxx__x_, sourceId, attachmentId);
        }

        public CachedAttachment GetAttachment(Guid attachmentId)
        {
            CachedAttachment attachment = _cache.GetAttachment(attachmentId);
            if (attachment != null)
            {
                return attachment;
            }
            AttachmentDetailsResponse response = _x_x___xxxx_xxxx_xx___.GetAttachmentDetails(___x__x_xxxx__x__xxx__x_, attachmentId);
            // Only the first returned attachment is cached, even if several come back.
            if (response.IsSuccess() && response.Data.Attachments != null && response.Data.Attachments.Count > 0)
            {
                _cache.Store(response.Data.Attachments.FirstOrDefault());
            }
            // Reading back from the cache returns the cached copy. If the fetch failed or came
            // back empty, nothing new was stored, so this repeats the earlier lookup that missed.
            return _cache.GetAttachment(attachmentId);
        }

        private Attachment.SourceKind GetSourceKind(Guid sourceId)
        {
            // Any failure of the thought lookup, whatever its cause, classifies the id as a link.
            if (!GetThought(sourceId).IsSuccess())
            {
                return Attachment.SourceKind.Link;
            }
            return Attachment.SourceKind.Thought;
        }
    }
}
