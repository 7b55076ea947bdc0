using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Elements;
using WelreLio.Client.Attachments;

namespace WelreLio.Client {

    /// <summary>
    /// Represents some (probably not all) of the thoughts, links and attachments of a brain.
    /// 
    /// <para/>Content is taken from the local graph cache where possible and otherwise requested from the server
    /// through the associated HttpUtility, after which it is added to the cache.
    /// </summary>
    public partial class BrainGraph {

        /// <summary>
        /// Returns a human-readable description of the given thought, followed by the names of its parents or, if it has none, its children.
        /// </summary>
        /// <param name="thought">The thought to describe</param>
        private string DescribeThought(Thought thought)
        {
            ThoughtGraphResponse graphResponse = GetThoughtGraph(thought.Id, false, false);

            List<Thought> relatives;
            if (graphResponse.Data.Parents.Count > 0)
            {
                relatives = graphResponse.Data.Parents;
            }

            else if (graphResponse.Data.Children.Count > 0)
            {
                relatives = graphResponse.Data.Children;
            }

            else
                return thought.Name;

            string relativeNames = string.Join(DecodeString("\u001Cej", ""), relatives.Select(relative => relative.Name));
            return thought.Name + DecodeString("U@£", "R\u008D\u008A\u000BÜì6ª~;a") + relativeNames;
        }

        /// <summary>
        /// Gets a full thought with the given ID and tracks the access.
        /// </summary>
        /// <param name="thoughtId">The id of the thought to fetch</param>
        /// <param name="trackAccess">Whether the access to this thought is tracked</param>
        /// <param name="allowCached">If true older cached content can be returned in place of current server content</param>
        /// <returns></returns>
        public ThoughtGraphResponse GetThoughtGraph(Guid thoughtId, bool trackAccess, bool allowCached = false)
        {
            ThoughtGraphResponse graphResponse = null;

            bool loadFresh = PreferFreshContent && !allowCached;

            EnsureCacheLoaded();
            EnsureSession();

            GraphElements.ThoughtGraph cachedGraph = GraphCache.GetThoughtGraph(thoughtId, trackAccess, GraphDepth, false, true, loadFresh);

            if (cachedGraph != null)
            {
                // The graph holds the data, so use it instead of asking the server.
                graphResponse = ThoughtGraphResponse.FromGraph(cachedGraph);
            }

            if (graphResponse == null)
            {
                // If we don't have something better pulled from the graph, then we request it from the server.
                graphResponse = HttpUtility.RequestThoughtGraph(GraphCache.Settings.ThoughtRequestMode, thoughtId, trackAccess, GraphDepth, loadFresh, true);
            }

            if (!graphResponse.IsSuccess())
            {
                // Something went wrong.. 
                return graphResponse;
            }


            // Add it into our cached graph.
            GraphCache.Store(graphResponse.Data);

            // Update version in memory if the thought ids match.
            if (ActiveThought != null
                    && ActiveThought.Id == thoughtId
                    && trackAccess == true)
            {
                // If they're tracking access then we were just in this thought
                //  in which case the "current" graph should be refreshed.
                CurrentGraph = graphResponse.Data;
            }

            // Success? Return the result.
            return graphResponse;

        }

        public LinksResponse GetLinks(IEnumerable<Guid> linkIds)
        {
            HashSet<Guid> missingIds = new HashSet<Guid>(linkIds);
            List<Link> links = new List<Link>();
            links.AddRange(GraphCache.GetLinks(missingIds));

            foreach(Link link in links)
            {
                missingIds.Remove(link.Id);
            }

            if (missingIds.Count == 0)
                return LinksResponse.FromLinks(links);

            LinksResponse linksResponse = HttpUtility.RequestLinks(BrainId, missingIds);
            
            if (linksResponse.IsSuccess() == false)
            {
                return linksResponse;
            }

            GraphCache.Store(linksResponse.Links);

            links.AddRange(linksResponse.Links);

            return LinksResponse.FromLinks(links);
        }

        public LinkResponse GetLink(Guid linkId)
        {
            Link link = null;

            // 1. Check the graph to see if it is cached..
            link = GraphCache.GetLink(linkId);
            if (link != null)
            {
                return LinkResponse.FromLink(link);
            }



            // 2. If not, fetch from the server..
            LinkResponse linkResponse = HttpUtility.RequestLink(BrainId, linkId);

            // 3. Check the resulting content..
            if (linkResponse.IsSuccess() && linkResponse.Link != null)
            {
                GraphCache.Store(linkResponse.Link);
            }

            return linkResponse;
        }

        public DataResponse<string> GetAttachmentList(AttachmentRequest request)
        {
            IAttachmentSource attachmentSource = null;

            if (request.SourceType == Attachment.SourceType.Thought)
            {
                attachmentSource = GetThought(request.SourceId).Thought;
            }

            else if (request.SourceType == Attachment.SourceType.Link)
            {
                attachmentSource = GetLink(request.SourceId).Link;
            }

            return HttpUtility.RequestAttachmentList(BrainId, attachmentSource);
            

        }

        public DataResponse<string> GetAttachmentList(IAttachmentSource attachmentSource)
        {
            return HttpUtility.RequestAttachmentList(BrainId, attachmentSource);
        }


        public DataResponse<string> GetAttachmentLocation(Guid sourceId, Guid attachmentId)
        {
            return HttpUtility.RequestAttachmentLocation(BrainId, sourceId, attachmentId);
        }


        public AttachmentData GetAttachment(Guid attachmentId)
        {
            AttachmentData attachment = null;

            // Check the cached graph first.
            attachment = GraphCache.GetAttachment(attachmentId);
                
            if (attachment != null)
            {
                return attachment;
            }

            // Not cached, so fetch it from the server and add it to the graph.
            AttachmentResponse attachmentResponse = HttpUtility.RequestAttachment(BrainId, attachmentId);

            if (attachmentResponse.IsSuccess() && attachmentResponse.Data.Attachments != null && attachmentResponse.Data.Attachments.Count > 0)
            {
                GraphCache.Store(attachmentResponse.Data.Attachments.FirstOrDefault());
            }

            return GraphCache.GetAttachment(attachmentId);
        }



        private Attachment.SourceType GetAttachmentSourceType(Guid sourceId)
        {            // A source that can't be loaded as a thought is taken to be a link.
            if (!GetThought(sourceId).IsSuccess())
                return Attachment.SourceType.Link;

            return Attachment.SourceType.Thought;
        }
    }
}
