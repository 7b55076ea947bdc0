/*
 * Reads thoughts and links through `___x_____xxx__x_x______` for the open brain, and turns change
 * notifications into reloads of a thought's graph plus UI refreshes. `OnChanged` maps a changed
 * thought or link to the thought whose view must refresh. `UpdateForThought` then stores that
 * graph in `_activeGraph` and updates tabs, the logo and listeners. `UpdateLogo` keeps the last
 * applied logo path in `____x_x_x_x__x_x__x___xx` so each image is released once.
 * `ActivateThought` moves the current-thought marker and saves activation data on a background
 * task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Api.Changes;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Responses;

namespace WelreLio.Api
{
    public partial class BrainEngine
    {
        /// <summary>
        /// Passes the encoded text and its key to `EncodedStringTable.Decode`; here it only builds
        /// a log message.
        /// </summary>
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Loads each requested thought to check its file attachments, then fetches all of them in
        /// one batch. One failed lookup fails the whole call. One existing file whose usage is not
        /// `Single` also fails it. An empty list goes straight to the batch fetch.
        /// </summary>
        public ApiResponse GetThoughts(List<Guid> thoughtIds)
        {
            using (_xx_x_xx__x_xxx__x__xxx_.TraceBeginAndEnd())
            {
                foreach (var id in thoughtIds)
                {
                    var thoughtResult = ___x_____xxx__x_x______
                        .GetThought(_xxx___x__x___xxxxxxxx_x.BrainId, id,
                            Attachment.SourceKind.Thought
                        );

                    if (thoughtResult.IsFailure())
                    {
                        return Result<ApiResponse>.Failure();
                    }

                    // Folder types pass this filter, but only file types are checked below, so
                    // folders never cause a failure.
                    foreach (var attach in thoughtResult.Data.Attachments.Where(a => a.Type == AttachmentType.InternalFile || a.Type == AttachmentType.InternalFolder || a.Type == AttachmentType.NoteFile || a.Type == AttachmentType.NoteFolder).ToList())
                    {
                        if (attach.Type == AttachmentType.InternalFile || attach.Type == AttachmentType.NoteFile)
                        {
                            var filePath = ClientState.Paths.GetAttachmentFilePath(attach);
                            if (File.Exists(filePath))
                            {
                                // Setting `IsReadOnly` to false clears the file's read-only
                                // attribute on disk. This happens before the usage check, even
                                // when that check then fails.
                                var fileInfo = new FileInfo(filePath)
                                {
                                    IsReadOnly = false
                                };

                                if (GetAttachmentFileUsage(filePath, false, true) != AttachmentFileUsage.Single)
                                {
                                    return Result<ApiResponse>.Failure();
                                }
                            }
                        }
                    }
                }

                // Only reached once every thought loaded and every existing attached file passed
                // the usage check.
                return ___x_____xxx__x_x______
                    .GetThoughts(_xxx___x__x___xxxxxxxx_x.BrainId, thoughtIds);
            }
        }

        public ApiResponse GetLink(Guid linkId)
        {
            using (_xx_x_xx__x_xxx__x__xxx_.TraceBeginAndEnd())
            {
                return ___x_____xxx__x_x______
                    .GetLinks(_x_xx______xx_x_x_xxxx_, new List<Guid>() { linkId });
            }
        }

        /// <summary>
        /// Returns links that point into `thoughtId` from thoughts in its graph, leaving out one
        /// neighbour. Example: graph thoughts T, A and B with links A→T, B→T and T→B, asked for T
        /// excluding A, gives only B→T. T→B is dropped because T is its `ThoughtIdA`.
        /// </summary>
        public ApiResponse GetIncomingLinks(Guid thoughtId, Guid excludedThoughtId)
        {
            var graph = GetThoughtGraph(thoughtId, false, false);
            if (!graph.IsSuccess())
            {
                return Result<ApiResponse>.Failure();
            }

            // If the graph itself contains `thoughtId`, a link from the thought to itself also
            // qualifies, unless that id is the excluded one.
            var relatedThoughtIds = graph.Data.Thoughts.Select(t => t.Id).Where(id => id != excludedThoughtId).ToList();

            var linkIds =
                graph
                .Data
                .Links
                .Where(l => relatedThoughtIds.Contains(l.ThoughtIdA) && l.ThoughtIdB == thoughtId)
                .Select(l => l.Id).ToList();

            // The trace scope covers only the link fetch; the graph load above runs outside it.
            using (_xx_x_xx__x_xxx__x__xxx_.TraceBeginAndEnd())
            {
                return GetLinks(linkIds);
            }
        }

        public ApiResponse GetLinks(List<Guid> linkIds)
        {
            using (_xx_x_xx__x_xxx__x__xxx_.TraceBeginAndEnd())
            {
                return ___x_____xxx__x_x______
                    .GetLinks(_x_xx______xx_x_x_xxxx_, linkIds);
            }
        }

        public ApiResponse GetLinksOfThought(
            Guid thoughtId)
        {
            using (_xx_x_xx__x_xxx__x__xxx_.TraceBeginAndEnd())
            {
                return ___x_____xxx__x_x______
                    .GetLinksOfThought(_x_xx______xx_x_x_xxxx_, thoughtId);
            }
        }


        public string GetBrainPath(Guid brainId)
        {
            return ClientState.Paths.GetBrainFilePath(brainId);
        }

        /// <summary>
        /// A thought change counts only if the thought still loads and is not `System` kind. A link
        /// change counts only if the link still loads. Every other entity type is irrelevant.
        /// </summary>
        public bool IsChangeRelevant(ChangeInfo change)
        {
            if (change.EntityType == Attachment.SourceKind.Thought)
            {
                var thought = LoadThought(change.EntityId).Thought;
                return thought != null && thought.Kind != ThoughtKind.System;
            }
            return change.EntityType == Attachment.SourceKind.Link
                && LoadLink(change.EntityId).Link != null;
        }

        public void OnChanged(IAttachmentSource attachmentSource)
        {
            // Every change raised through this overload is reported as `Modified`.
            OnChanged(new ChangeInfo(attachmentSource.Id, attachmentSource.SourceType, ChangeAction.Modified));
        }

        public void OnChanged(ISearchableEntity searchableEntity)
        {
            // Other searchable types are ignored, since the `ChangeInfo` overload acts only on
            // thoughts and links.
            if (searchableEntity.SearchableEntityType == SearchableEntityType.Link || searchableEntity.SearchableEntityType == SearchableEntityType.Thought)
            {
                OnChanged(new ChangeInfo(searchableEntity.Id, searchableEntity.SearchableEntityType, ChangeAction.Modified));
            }
        }

        /// <summary>
        /// Routes a change to the thought view it affects. Thoughts refresh directly. A link that
        /// no longer loads throws, and `Jump` links are ignored.
        /// </summary>
        public void OnChanged(ChangeInfo change)
        {
            if (change.EntityType == Attachment.SourceKind.Thought)
            {
                UpdateForThought(change.EntityId, true);
                return;
            }
            if (change.EntityType == Attachment.SourceKind.Link)
            {
                var link = LoadLink(change.EntityId).Link;
                if (link == null)
                {
                    throw new EntityNotFoundException(change.EntityId);
                }

                if (link.Kind == LinkKind.Jump)
                {
                    return;
                }

                Guid idToUpdate;
                // Thought B is loaded only when one of the two checks below can use it.
                if (!IsLocalBrain || IsUndoingForward)
                {
                    var thoughtB = LoadThought(link.ThoughtIdB).Thought;
                    if (!IsLocalBrain)
                    {
                        if (thoughtB.ForgottenDateTime.HasValue)
                        {
                            Ui.InvalidateMaps(change);
                            RefreshForgottenThoughts(true);
                        }
                    }

                    // An `ACType` of 1 on the target during a forward undo means the type list
                    // must be rebuilt as well.
                    if (IsUndoingForward && thoughtB.ACType == 1)
                    {
                        Ui.InvalidateMaps(change);
                        RefreshTypes(false);
                    }
                }

                // A `TypeOf` link refreshes its B end; every other meaning refreshes its A end.
                // Example: A→B as `TypeOf` refreshes B, while A→B as any other meaning refreshes
                // A.
                if (link.Meaning == LinkMeaning.TypeOf)
                {
                    idToUpdate = link.ThoughtIdB;
                }
                else
                {
                    idToUpdate = link.ThoughtIdA;
                }

                // When the target is `_x_x_x_xx_x__xxx__xx__x`, only its home links are
                // invalidated and no graph reload happens.
                if (idToUpdate == _x_x_x_xx_x__xxx__xx__x.Id)
                {
                    Ui.InvalidateHomeLinks(change);
                }
                else
                {
                    if (link.Meaning != LinkMeaning.TypeOf)
                    {
                        Ui.InvalidateMaps(change);
                    }

                    UpdateForThought(idToUpdate, true);
                }
            }
        }
        /// <summary>
        /// Reloads a thought's graph and makes it `_activeGraph`. The call returns early if that
        /// thought is already active and displayed. It also returns early, before `BeginChange`, if
        /// the graph fails to load, so `BeginChange` is never left without a matching `EndChange`.
        /// </summary>
        public void UpdateForThought(Guid
           thoughtId,
           bool updateTabs = true,
           ChangeInfo change = null)
        {
            if (_activeGraph != null && _x_x_x_xx_x__xxx__xx__x != null && _x_x_x_xx_x__xxx__xx__x.Id == thoughtId && ClientState.IsThoughtDisplayed(thoughtId, true))
            {
                return;
            }

            var graphResult = GetThoughtGraph(thoughtId, Ui != null && Ui.ShowDistantThoughts, false);
            if (!graphResult.IsSuccess())
            {
                return;
            }

            if (Ui != null)
            {
                // Without a caller-supplied change, the update is reported as a navigation to the
                // thought.
                if (change == null)
                {
                    change = new ChangeInfo(
                        thoughtId,
                        Attachment.SourceKind.Thought,
                        ChangeAction.Navigated);
                }

                Ui.BeginChange(change);
                Ui.PrepareThought(thoughtId);
            }

            // The search index is not touched while the brain is read-only or
            // `_xxxxxx_x_xxx__xxx__x___` is opening.
            if (!_xxx___x__x___xxxxxxxx_x.IsReadOnly && !_xxxxxx_x_xxx__xxx__x___.IsOpening)
            {
                UpdateSearchIndex(thoughtId, Attachment.SourceKind.Thought);
            }

            // Replaced only after a successful load; `ActivateThought`'s background task reads
            // this field later.
            _activeGraph = graphResult.Data;
            if (
                _activeGraph
                .Thought
                .ForgottenDateTime
                .HasValue
                && !IsLocalBrain)
            {
                RefreshForgottenThoughts(true);
            }

            int acType =
                _activeGraph
                .Thought
                .ACType;
            if (acType == 1 && IsUndoingForward)
            {
                RefreshTypes(false);
            }

            if (_activeGraph.Thought != null & updateTabs)
            {
                _x_x_xx_xxxxx_xxx__x_xx
                    .UpdateTabsWithThought(
                    _activeGraph
                    .Thought.Id);
            }

            // `EndChange` closes the `BeginChange` bracket above; every step in between runs
            // inside it.
            if (Ui != null)
            {
                Ui.EndChange();
                Ui.RefreshThought(thoughtId);
            }

            UpdateLogo(false);
            RaiseEntityChanged(new EntityReference(
                _activeGraph
                .Thought.Id, SearchableEntityType.Thought));
        }

        /// <summary>
        /// Resolves the brain's logo relative to the brain file's directory. When the logo changes,
        /// the previously applied image is released. `forceReload` redoes this even when the
        /// resolved path is unchanged.
        /// </summary>
        private void UpdateLogo(bool forceReload)
        {
            var logoAsSetInBrain =
                    _x_x_x_xx_x__xxx__xx__x
                    .Logo;

            string path = null;
            // The logo is stored relative to welrelio file's folder. For example, a brain file in
            // /data/b with logo "logo.png" gives /data/b/logo.png.
            if (!string.IsNullOrEmpty(logoAsSetInBrain))
            {
                logoAsSetInBrain =
                    Path.Combine(Path.GetDirectoryName(ClientState.Paths.GetBrainFilePath(_xxx___x__x___xxxxxxxx_x.BrainId)), logoAsSetInBrain);

                // A logo file that does not exist changes nothing, and the old logo stays applied.
                if (File.Exists(logoAsSetInBrain) && (logoAsSetInBrain != ____x_x_x_x__x_x__x___xx | forceReload))
                {
                    // The image released is the previous one, not the new one. On the first logo
                    // the default logo path is released instead.
                    path = !string.IsNullOrEmpty(____x_x_x_x__x_x__x___xx) ? ____x_x_x_x__x_x__x___xx : GetDefaultLogoPath(false);

                    ____x_x_x_x__x_x__x___xx = logoAsSetInBrain;
                    Ui.ClearCachedImages(false);
                }
            }
            else
            {
                // The brain no longer sets a logo, so the old one is released and the stored path
                // is reset to empty.
                if (!string.IsNullOrEmpty(____x_x_x_x__x_x__x___xx))
                {
                    path = ____x_x_x_x__x_x__x___xx;
                    ____x_x_x_x__x_x__x___xx = "";
                    Ui.ClearCachedImages(false);
                }
            }

            if (path != null)
            {
                Ui.ReleaseImage(path);
            }
        }

        /// <summary>
        /// Work happens only when `thoughtId` differs from `_xx_xxx_x___x_xxxx__xxxx`'s current
        /// thought. In that case the marker, the session and client state are updated at once,
        /// while activation saving runs on a pool thread. `OnActiveThoughtChanged` fires in every
        /// case.
        /// </summary>
        public void ActivateThought(Guid thoughtId)
        {
            if (_xx_xxx_x___x_xxxx__xxxx.GetCurrent() != thoughtId)
            {
                Task.Run(() =>
                {
                    try
                    {
                        // `_activeGraph` is read when the task runs, so it may already hold a
                        // graph set after this call.
                        var activeThought = _activeGraph?.Thought;
                        if (activeThought != null)
                        {
                            activeThought.ActivationDateTime = DateTime.UtcNow;
                        }

                        // The save happens about 1.5 seconds after the call, off the calling
                        // thread.
                        Thread.Sleep(1500);

                        SaveActivation(DateTime.UtcNow, thoughtId);

                        if (_xxx___x__x___xxxxxxxx_x.Settings.TrackActivations)
                        {
                            ___x_____xxx__x_x______.RecordActivation(ClientState.CurrentBrain.BrainId, thoughtId);
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions on the task would otherwise go unobserved, so they are logged
                        // with code 3454.
                        _x_xx_xxx_xx___xx_x_xx.Error(LogMessage.Format(DecodeString("hLX'9$>1\u000BL\u001A\u0014¡ÜçùèÃÃÆÿ¯¤»¦¹\u0087ÐÑ", "\u0097Äfj\u001F»ÞÉ-Óã\u0084W®j") + e), 3454);
                    }
                });

                _xx_xxx_x___x_xxxx__xxxx.SetCurrent(thoughtId);
                ClientState.Session.SetCurrent(thoughtId);
                ClientState.Save();
            }

            OnActiveThoughtChanged();
        }

        /// <summary>
        /// Adds a disambiguation detail to thought results whose search names clash when
        /// lower-cased. Example: "Paris" and "paris" both get details, while a lone "Rome" is left
        /// alone. Non-thought results in a clashing group keep their `Detail`.
        /// </summary>
        void DisambiguateDuplicateNames(List<SearchResult> results)
        {
            foreach (var group in
                 results.GroupBy(result => result.Entity.NameForSearch.ToLower())
                 .Where(sameName => sameName.Count() > 1))
            {
                foreach (var item in group)
                {
                    if (item.Entity is Thought)
                    {
                        item.Detail = GetDisambiguation((Thought)item.Entity);
                    }
                }
            }
        }
    }
}
