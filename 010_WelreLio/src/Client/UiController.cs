/*
 * Loads a thought's neighbourhood ("plex") from a session cache or from BrainOperations, activates
 * and selects thoughts and links, fills in text that tells apart search results with the same
 * name, and deletes links or thoughts. Activation requests reach ActivateThought unless they stop
 * early; it loads the plex through LoadPlex, wraps the state change in Navigator.BeginNavigation
 * and EndNavigation, and then raises the activated event. Shared state includes CurrentPlex, the
 * ShowForgotten and HidePrivate flags, PastThoughts and the Session cache. LoadPlex reads those
 * flags, so a flag that activation changes also changes what later loads return. Deletions run
 * inside EventProcessor.EnterProtected scopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Navigation;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public abstract partial class UiController
    {
        private static string Decode(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Removes every link that runs from a parent other than keptParentId to this thought. For
        /// example, with parents P1, P2 and P3 and kept parent P2, the links from P1 and P3 are
        /// deleted in one DeleteLinks call. If keptParentId is not a parent, links from all parents
        /// are deleted. A failed plex load returns a failure without deleting anything.
        /// </summary>
        public OperationResult UnlinkFromOtherParents(Guid thoughtId, Guid keptParentId)
        {
            var plex = LoadPlex(thoughtId, false, false);
            if (plex.IsSuccess() == false)
            {
                return Result<OperationResult>.Fail((List<string>)null);
            }

            var otherParentIds = plex.Data.Parents.Select(parent => parent.Id).Where(parentId => parentId != keptParentId).ToList();

            // Only links whose A side is one of those parents and whose B side is this thought
            // count as parent links here.
            var linkIds = plex.Data.Links.Where(link => otherParentIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == thoughtId).Select(link => link.Id).ToList();

            using (EventProcessor.EnterProtected(null))
            {
                return DeleteLinks(linkIds);
            }
        }

        public OperationResult DeleteLinks(List<Guid> linkIds)
        {
            using (EventProcessor.EnterProtected(null))
            {
                return BrainOperations.DeleteLinks(BrainId, linkIds);
            }
        }

        public OperationResult DeleteThought(Guid thoughtId)
        {
            using (EventProcessor.EnterProtected(null))
            {
                return BrainOperations.DeleteThought(BrainId, thoughtId);
            }
        }

        /// <summary>
        /// A thought can be activated only if it exists and its kind is not Empty, and a link only
        /// if it exists. Any other entity type is refused.
        /// </summary>
        public bool CanActivate(HistoryEntry entry)
        {
            if (entry.EntityType == EntityKinds.EntityType.Thought)
            {
                var thought = GetThought(entry.EntityId).Thought;
                return thought != null && thought.Kind != ThoughtKind.Empty;
            }
            else if (entry.EntityType == EntityKinds.EntityType.Link)
            {
                return GetLink(entry.EntityId, true).Link != null;
            }
            else
            {
                return false;
            }
        }

        public void Activate(IAttachmentSource source)
        {
            Activate(new HistoryEntry(source.Id, source.SourceType, EntrySource.Lookup));
        }

        /// <summary>
        /// Entities of any other searchable type are ignored without error.
        /// </summary>
        public void Activate(ISearchableEntity entity)
        {
            if (entity.SearchableEntityType == SearchableEntityType.Link || entity.SearchableEntityType == SearchableEntityType.Thought)
            {
                Activate(new HistoryEntry(entity.Id, entity.SearchableEntityType, EntrySource.Lookup));
            }
        }

        public void Activate(HistoryEntry entry)
        {
            if (entry.EntityType == EntityKinds.EntityType.Thought)
            {
                ActivateThought(entry.EntityId, true);
            }
            else if (entry.EntityType == EntityKinds.EntityType.Link)
            {
                var link = GetLink(entry.EntityId, true).Link;
                if (link == null)
                {
                    throw new EntityNotFoundException(entry.EntityId);
                }

                // Links of kind Type are never activated.
                if (link.Kind == LinkKind.Type)
                {
                    return;
                }

                // Before moving on, forgotten or private visibility is switched so that the link's
                // B thought will be shown. The entry is pushed onto the navigator before each
                // switch.
                if (ShowForgotten == false || HidePrivate)
                {
                    var target = GetThought(link.ThoughtIdB).Thought;
                    if (ShowForgotten == false)
                    {
                        if (target.ForgottenDateTime != null)
                        {
                            Navigator.PushEntry(entry);
                            SetShowForgotten(true);
                        }
                    }

                    if (HidePrivate && target.ACType == 1)
                    {
                        Navigator.PushEntry(entry);
                        SetHidePrivate(false);
                    }
                }

                // UsedAs links lead to their B thought and all other meanings lead to A. If that
                // thought is already the one held in __x_____x__x__x__xxx_xx_, the entry is only
                // selected and no reload happens.
                var targetId = link.Meaning == LinkMeaning.UsedAs ? link.ThoughtIdB : link.ThoughtIdA;
                if (targetId == __x_____x__x__x__xxx_xx_.Id)
                {
                    Navigator.SelectEntry(entry);
                    return;
                }

                // UsedAs links are not pushed here, so only links of other meanings add this entry
                // to navigation.
                if (link.Meaning != LinkMeaning.UsedAs)
                {
                    Navigator.PushEntry(entry);
                }

                ActivateThought(targetId, true);
            }
        }

        /// <summary>
        /// Returns without doing anything when activation is prevented, when the thought is already
        /// current in both the controller and the session, or when its plex fails to load.
        /// Otherwise it loads the plex with the navigator's detail setting, runs BeginNavigation
        /// and SetTarget, sets CurrentPlex, and then runs EndNavigation and MarkVisited before
        /// raising the event.
        /// </summary>
        public void ActivateThought(Guid thoughtId, bool addToHistory = true, HistoryEntry entry = null)
        {
            if (____x_x_xxxx_xx__x_xx_x.IsActivationPrevented())
            {
                return;
            }

            if (CurrentPlex != null && __x_____x__x__x__xxx_xx_ != null && __x_____x__x__x__xxx_xx_.Id == thoughtId && Session.IsCurrent(thoughtId, true))
            {
                return;
            }

            var plex = LoadPlex(thoughtId, Navigator.IncludeDetails, false);
            if (plex.IsSuccess() == false)
            {
                return;
            }

            if (Navigator != null)
            {
                if (entry == null)
                {
                    entry = new HistoryEntry(thoughtId, EntityKinds.EntityType.Thought, EntrySource.Direct);
                }

                Navigator.BeginNavigation(entry);

                Navigator.SetTarget(thoughtId);
            }

            // This call is made only when the brain is writable and __x_x_____xx_xx__x_x____ is
            // not busy.
            if (Brain.IsReadOnly == false && __x_x_____xx_xx__x_x____.IsBusy == false)
            {
                _x__x_xxxx__xx__x_x_x_(thoughtId, EntityKinds.EntityType.Thought);
            }

            CurrentPlex = plex.Data;
            // If the new active thought is forgotten or private, the matching filter is relaxed so
            // that the thought stays visible in later loads.
            if (CurrentPlex.ActiveThought != null && CurrentPlex.ActiveThought.ForgottenDateTime != null && ShowForgotten == false)
            {
                SetShowForgotten(true);
            }

            if (CurrentPlex.ActiveThought != null && CurrentPlex.ActiveThought.ACType == 1 && HidePrivate)
            {
                SetHidePrivate(false);
            }

            if (CurrentPlex.ActiveThought != null & addToHistory)
            {
                PastThoughts.Add(CurrentPlex.ActiveThought.Id);
            }

            if (Navigator != null)
            {
                Navigator.EndNavigation();
                Navigator.MarkVisited(thoughtId);
            }

            _xxx__x__xx_x__xx__xx_(false);

            RaiseActivated(new EntityActivatedEventArgs(CurrentPlex.ActiveThought.Id, SearchableEntityType.Thought));
        }

        /// <summary>
        /// A change of selection updates both selection stores and refreshes the session at once.
        /// OnSelectionChanged runs even when the id is unchanged.
        /// </summary>
        public void SelectThought(Guid thoughtId)
        {
            if (SelectionState.GetSelectedId() != thoughtId)
            {
                // The activation is recorded on a background task 1.5 seconds after the selection,
                // with the time taken after the delay, so the caller is not blocked. Usage is
                // incremented only when the brain's preferences track usage.
                Task.Run(() =>
                {
                    try
                    {
                        var activeThought = CurrentPlex?.ActiveThought;
                        if (activeThought != null)
                        {
                            activeThought.ActivationDateTime = DateTime.UtcNow;
                        }

                        Thread.Sleep(1500);

                        RecordActivation(DateTime.UtcNow, thoughtId);

                        if (Brain.Preferences.TrackUsage)
                        {
                            BrainOperations.IncrementUsage(Session.Brain.Id, thoughtId);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LogMessage.Format(Decode("", "[\u000F\u0080Üz=+") + ex, Array.Empty<object>()), 2617);
                    }
                });

                SelectionState.SetSelectedId(thoughtId);
                Session.Selection.SetSelectedId(thoughtId);
                Session.Refresh();
            }

            OnSelectionChanged();
        }

        /// <summary>
        /// Results are grouped by lower-cased NameForSearch, and only groups with more than one
        /// member get detail text. For example, "Paris" and "paris" form one group. Only Thought
        /// entities in such a group are changed.
        /// </summary>
        public void DisambiguateNames(List<SearchResult> results)
        {
            foreach (var duplicates in results.Where(result => result.Entity != null && result.Entity.NameForSearch != null).GroupBy(result => result.Entity.NameForSearch?.ToLower()).Where(sameName => sameName.Count() > 1))
            {
                foreach (var result in duplicates)
                {
                    if (result.Entity is Thought thought)
                    {
                        try
                        {
                            result.Detail = BuildDisambiguationText(thought);
                        }
                        catch (DataAccessException)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text from the parents' names, or from the children's names if there are no
        /// parents. A thought with neither gets just its own name.
        /// </summary>
        private string BuildDisambiguationText(Thought thought)
        {
            var plex = LoadPlex(thought.Id, false, false);
            List<Thought> relatives;
            if (plex.Data.Parents.Count > 0)
            {
                relatives = plex.Data.Parents;
            }
            else if (plex.Data.Children.Count > 0)
            {
                relatives = plex.Data.Children;
            }
            else
            {
                return thought.Name;
            }

            var names = string.Join(Decode("", ""), relatives.Select(relative => relative.Name));
            return thought.Name + Decode("øãÆ", "õ]\u0093ñH¢¼Sé~Ó") + names;
        }

        /// <summary>
        /// The cache is tried first and the brain is queried only on a miss. Private thoughts are
        /// hidden only when HidePrivate is on and includePrivate is false. For example, HidePrivate
        /// true with includePrivate true loads private thoughts too.
        /// </summary>
        public PlexResult LoadPlex(Guid thoughtId, bool includeDetails, bool includePrivate = false)
        {
            PlexResult plex = null;

            var hidePrivate = HidePrivate && includePrivate == false;
            CheckSession();
            CheckConnection();
            var cached = Session.TryGetCachedPlex(thoughtId, includeDetails, ShowForgotten, false, true, hidePrivate);
            if (cached != null)
            {
                plex = PlexResult.FromCache(cached);
            }

            if (plex == null)
            {
                plex = BrainOperations.LoadPlex(Session.Brain.Id, thoughtId, includeDetails, ShowForgotten, hidePrivate, true);
            }

            if (plex.IsSuccess() == false)
            {
                return plex;
            }

            // Every successful result, from the cache or from a fresh load, is stored back into
            // the session.
            Session.StorePlex(plex.Data);

            // CurrentPlex is replaced only by a detailed load of the thought held in
            // __x_____x__x__x__xxx_xx_, so loads without details or of other thoughts leave it as
            // it is.
            if (__x_____x__x__x__xxx_xx_ != null && __x_____x__x__x__xxx_xx_.Id == thoughtId && includeDetails)
            {
                CurrentPlex = plex.Data;
            }

            return plex;
        }
    }
}
