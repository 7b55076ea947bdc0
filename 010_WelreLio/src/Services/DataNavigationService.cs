/*
 * Reads thought graphs, links and attachments for the active brain. Each read first asks
 * BrainDataService directly and falls back to an action fetched through _BrainDataService when
 * that gives nothing. Fetched data goes through BrainDataService.CalculateDefaults before it is
 * returned. GetThoughtGraph opens the brain and readies the SQL cache before querying. It also
 * stores the graph as ActiveThoughtGraph when it belongs to the thought NavigateDataService holds.
 * The attachment methods resolve their source through _GetThought or GetLink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Dtos;
using WelreLio.Services.Models;

namespace WelreLio.Services
{
    public partial class DataNavigationService
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns the thought's name followed by its children's names, or its parents' names when
        /// it has no children. With neither, it returns the bare name. The graph is requested with
        /// preferCloudResults false, so this call never replaces ActiveThoughtGraph.
        /// </summary>
        private string _GetThoughtDescription(Thought thought)
        {
            var GraphAction = GetThoughtGraph(thought.Id, false, false);
            List<Thought> lThoughts;

            if (GraphAction.Data.Children.Count > 0)
            {
                lThoughts = GraphAction.Data.Children;
            }
            else if (GraphAction.Data.Parents.Count > 0)
            {
                lThoughts = GraphAction.Data.Parents;
            }
            else
            {
                return thought.Name;
            }

            var NamesString = string.Join(DecodeString("NS\\", ""), lThoughts.Select(RelatedThought => RelatedThought.Name));

            return thought.Name + DecodeString("\u0099üç", "") + NamesString;
        }

        public ThoughtGraphAction GetThoughtGraph(Guid thoughtId, bool preferCloudResults, bool localOnly = false)
        {
            ThoughtGraphAction Action = null;

            // localOnly overrides the UseCloudRetrieval setting, so cloud retrieval is used only
            // when both allow it.
            var UseCloud = UseCloudRetrieval && !localOnly;

            // Both are called before any lookup so the brain and its SQL cache are prepared for
            // the query below.
            EnsureBrainOpen();
            EnsureSqlCacheReady();

            var Results = BrainDataService.GetThoughtGraphResults(thoughtId, preferCloudResults, QueryOptions, false, true, UseCloud);

            if (Results != null)
            {
                Action = ThoughtGraphAction.FromResults(Results);
            }

            // The action fetched through _BrainDataService is used only when the direct results
            // were null.
            if (Action == null)
            {
                Action = _BrainDataService.GetThoughtGraphAction(BrainDataService.Settings.ExecuteMode, thoughtId, preferCloudResults, QueryOptions, UseCloud, true);
            }

            // A graph without data is returned as is, skipping defaults and the ActiveThoughtGraph
            // update.
            if (!Action.HasData())
            {
                return Action;
            }

            BrainDataService.CalculateDefaults(Action.Data);

            // ActiveThoughtGraph is replaced only for the navigated thought, and only when cloud
            // results were preferred.
            if (NavigateDataService != null && NavigateDataService.Id == thoughtId && preferCloudResults)
            {
                ActiveThoughtGraph = Action.Data;
            }

            return Action;
        }

        public LinksAction GetLinks(IEnumerable<Guid> idsEnumerable)
        {
            // The HashSet drops duplicate ids. Each id already known to BrainDataService is then
            // removed, so only the missing ones are fetched. For example, with ids A, B and C,
            // where A and C are known, only B is fetched, and the result holds A, C and B.
            var Ids = new HashSet<Guid>(idsEnumerable);
            var ExistingLinks = new List<Link>();

            ExistingLinks.AddRange(BrainDataService.GetExistingLinks(Ids));

            foreach (var ExistingLink in ExistingLinks)
            {
                Ids.Remove(ExistingLink.Id);
            }

            if (Ids.Count == 0)
            {
                return LinksAction.FromLinks(ExistingLinks);
            }

            var Action = _BrainDataService.GetLinksAction(ActiveBrainId, Ids);

            // If the fetch yields no data, that action is returned instead of the links already
            // found.
            if (!Action.HasData())
            {
                return Action;
            }

            BrainDataService.CalculateDefaults(Action.Links);
            ExistingLinks.AddRange(Action.Links);

            return LinksAction.FromLinks(ExistingLinks);
        }

        public LinkAction GetLink(Guid linkId)
        {
            // A link known to BrainDataService is returned without a fetch or a defaults pass.
            var ExistingLink = BrainDataService.GetLink(linkId);
            if (ExistingLink != null)
            {
                return LinkAction.FromLink(ExistingLink);
            }

            var ResultAction = _BrainDataService.GetLinkAction(ActiveBrainId, linkId);

            if (ResultAction.HasData() && ResultAction.Link != null)
            {
                BrainDataService.CalculateDefaults(ResultAction.Link);
            }

            return ResultAction;
        }

        public ValueAction<string> GetAttachmentContent(AttachmentReference attachmentReference)
        {
            IAttachmentSource AttachmentSource = null;

            // Source types other than Thought and Link leave AttachmentSource null when it is
            // passed on.
            if (attachmentReference.SourceType == Attachment.SourceType.Thought)
            {
                AttachmentSource = _GetThought(attachmentReference.SourceId).Thought;
            }
            else if (attachmentReference.SourceType == Attachment.SourceType.Link)
            {
                AttachmentSource = GetLink(attachmentReference.SourceId).Link;
            }

            return _BrainDataService.GetAttachmentContent(ActiveBrainId, AttachmentSource);
        }

        public ValueAction<string> GetAttachmentContent(IAttachmentSource attachmentSource)
        {
            return _BrainDataService.GetAttachmentContent(ActiveBrainId, attachmentSource);
        }

        public ValueAction<string> GetAttachmentContent(Guid parentId, Guid attachmentId)
        {
            return _BrainDataService.GetAttachmentContent(ActiveBrainId, parentId, attachmentId);
        }

        public GetAttachmentResultsJson GetFileAttachment(Guid attachmentId)
        {
            GetAttachmentResultsJson ResultsJson = null;

            ResultsJson = BrainDataService.GetFileAttachment(attachmentId);

            if (ResultsJson != null)
            {
                return ResultsJson;
            }

            // On a miss, the attachment is fetched and defaults are applied to its first entry.
            // The return value still comes from a second GetFileAttachment lookup, not from
            // Action.
            var Action = _BrainDataService.GetFileAttachmentAction(ActiveBrainId, attachmentId);

            if (Action.HasData() && Action.Data.Attachments != null && Action.Data.Attachments.Count > 0)
            {
                BrainDataService.CalculateDefaults(Action.Data.Attachments.FirstOrDefault());
            }

            return BrainDataService.GetFileAttachment(attachmentId);
        }

        private Attachment.SourceType GetAttachmentSourceType(Guid attachmentSourceId)
        {
            // Any id without thought data is treated as a link; no link lookup is made.
            if (!_GetThought(attachmentSourceId).HasData())
            {
                return Attachment.SourceType.Link;
            }

            return Attachment.SourceType.Thought;
        }
    }
}
