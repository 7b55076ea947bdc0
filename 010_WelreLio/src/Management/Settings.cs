/*
 * Applies a received SettingsParse to the local state: deletions, restores, link removals,
 * hard-delete notices and a save, then moves away from the active thought if the parse removed it.
 * ApplyReceivedSettings reads the parse's thought and link entries many times and compares them
 * with the active thought, the navigation history and the pinned thoughts. _memoryRing is shared
 * by every step. The other members are short pass-throughs to lookups on _xxx_xx_x_____x_xx____.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Models;
using WelreLio.Core.Preferences;
using WelreLio.Management.Operations;
using WelreLio.Management.Sync;

namespace WelreLio.Management
{
    public abstract partial class Settings
    {
        public ResultList<string> GetExtraIds(IAttachmentSource Source)
        {
            return _xxx_xx_x_____x_xx____.GetExtraIds(__x__xxx__xx_x_xx____, Source);
        }

        public ResultList<string> GetPossibleIds(Guid GenericId, Guid SpecificId)
        {
            return _xxx_xx_x_____x_xx____.GetPossibleIds(__x__xxx__xx_x_xx____, GenericId, SpecificId);
        }

        /// <summary>
        /// Any id that does not resolve to an existing thought is treated as a link, so an unknown
        /// id yields Link, not an error.
        /// </summary>
        private Entities.KTypeBox GetTypeBox(Guid Id)
        {
            var thought = GetThought(Id);
            if (!thought.Exists())
            {
                return Entities.KTypeBox.Link;
            }

            return Entities.KTypeBox.Thought;
        }

        /// <summary>
        /// The order matters: the batch changes come first, the cache reload and filter refresh
        /// next, then the save, and navigation last, so the history walk sees thoughts already
        /// deleted.
        /// </summary>
        public void ApplyReceivedSettings(SettingsParse Parse)
        {
            if (!Parse.HasChanges())
            {
                return;
            }

            // ClearAll is handled on its own and returns at once, skipping restores, saving and
            // navigation. If _memoryRing is null, nothing is sent or deleted at all.
            if (Parse.ClearAll)
            {
                if (_memoryRing != null)
                {
                    _memoryRing.Communicator?.SendDeletes(Parse.Scope, Parse.DeleteIds);
                    foreach (Guid id in Parse.DeleteIds)
                    {
                        // The type is resolved per id, so each delete uses the thought or link
                        // kind matching what the id currently points to; ids with no existing
                        // entry are skipped.
                        var typeBox = GetTypeBox(id);
                        var thought = _GetThoughtUnsafe(id, typeBox, false, false, false,
                            MakePattern(@"s+?7*", ""));
                        if (thought.Exists())
                        {
                            ThoughtOperations.DeleteThought(__x__xxx__xx_x_xx____, id, typeBox, thought.Notes);
                        }
                    }
                }

                return;
            }

            // The home thought is kept out of the temporary delete even when the parse marks it
            // deleted.
            IEnumerable<Guid> deletedIds = Parse.Thoughts
                .Where(x => x.IsDeleted && x.Id != _x__x_x__x___x_______x_x.HomeThoughtId)
                .Select(x => x.Id);
            _memoryRing.TempDeleteBatch(deletedIds, false, true);
            IEnumerable<Guid> restoredIds = Parse.Thoughts.Where(x => x.IsRestored).Select(x => x.Id);
            _memoryRing.RestoreBatch(restoredIds);
            if (Parse.SetManualFolder)
            {
                _memoryRing.SetManualFolder(true);
            }

            // With no active thought, only the batch deletes, restores and manual-folder change
            // take effect, and the final call at the end is not reached.
            var activeThought = _____x_xx_xxxxx__xx___x_;
            if (activeThought == null)
            {
                return;
            }

            // Union drops duplicates, so a thought that is both in the history and pinned is
            // loaded once.
            List<Guid> knownIds = NavigationHistory.GetIds().Union(PinnedThoughts.GetIds()).ToList();
            var loaded = LoadThoughts(knownIds, IsEmbedded);
            ThoughtCache.Update(loaded.Thoughts);
            var filter = ActiveFilter;
            // The active thought is left out here because it is refreshed separately further down.
            Guid[] removedIds = Parse.Thoughts
                .Where(x => x.IsDeleted && x.Id != activeThought.Id)
                .Select(x => x.Id)
                .ToArray();
            foreach (Guid guid in removedIds)
            {
                if (filter.ContainsAny(new[] { guid }))
                {
                    try
                    {
                        // A KMemoryDeleteException is swallowed so one thought that cannot be
                        // refreshed does not stop the rest of the loop.
                        RefreshKnot(guid, false, false);
                    }
                    catch (KMemoryDeleteException)
                    {
                    }
                }
            }

            IEnumerable<Guid> deletedLinkIds = Parse.Links.Where(x => x.IsDeleted).Select(x => x.Id);
            RemoveLinks(deletedLinkIds);
            // The sync time is copied before saving so the saved state carries it.
            if (Parse.CanSave)
            {
                _x__x_x__x___x_______x_x.LastSyncTime = _x_xxx_x__x_x________x_.SyncTime;
                SaveMemoryRing();
            }

            Guid? ringThoughtId = _memoryRing.RingThoughtId;
            if (ringThoughtId.HasValue)
            {
                ringThoughtId = _memoryRing.RingThoughtId;
                Guid activeId = activeThought.Id;
                // Folders are deleted only when the ring points at a different thought than the
                // active one and the active one was deleted or hard-forgotten.
                if (ringThoughtId != activeId)
                {
                    bool hardForgotten = Parse.Thoughts.Count(x => x.Id == activeThought.Id && x.IsForgotten) != 0 &&
                                         Parse.DeleteMode == ScopeType.Hard;
                    bool activeDeleted = Parse.Thoughts.Count(x => x.Id == activeThought.Id && x.IsDeleted) != 0;
                    if (hardForgotten | activeDeleted)
                    {
                        _memoryRing.DeleteFolders(activeThought);
                    }
                }
            }

            bool flag = Parse.Thoughts.Any(x => x.Id == activeThought.Id && x.IsForgotten) &&
                        Parse.DeleteMode == ScopeType.Hard;
            bool flag2 = Parse.Thoughts.Any(x => x.Id == activeThought.Id && x.IsDeleted);
            // Hard-deleted thoughts are queued before links, and every entry gets the
            // EntireThoughtFolder motive.
            List<Guid> list3 = Parse.Links.Where(x => x.IsHardDeleted).Select(x => x.Id).ToList();
            List<Guid> list4 = Parse.Thoughts.Where(x => x.IsHardDeleted).Select(x => x.Id).ToList();
            if (list3.Any() || list4.Any())
            {
                var list5 = new List<HardDeletedThought>();
                foreach (Guid thoughtId in list4)
                {
                    list5.Add(new HardDeletedThought(thoughtId, Entities.KTypeBox.Thought,
                        HardDeletedThought.DeletionMotiveType.EntireThoughtFolder));
                }

                foreach (Guid thoughtId2 in list3)
                {
                    list5.Add(new HardDeletedThought(thoughtId2, Entities.KTypeBox.Link,
                        HardDeletedThought.DeletionMotiveType.EntireThoughtFolder));
                }

                _memoryRing.Communicator?.SevereAndAddToHardDeletedListIfNeeded(list5);
            }

            if (flag2)
            {
                Guid? previousId;
                // Steps back through history, skipping entries whose thought no longer exists or
                // that this parse deletes. Example: with history A, B, C, where C is active and
                // deleted and B is missing, it visits B, skips it, then stops at A.
                while (true)
                {
                    NavigationHistory.GoBack();
                    previousId = NavigationHistory.CurrentId();
                    if (previousId.HasValue && !GetThought(previousId.Value).Exists())
                    {
                        continue;
                    }

                    if (!previousId.HasValue ||
                        Parse.Thoughts.Count(x => x.Id == previousId.Value && x.IsDeleted) == 0)
                    {
                        break;
                    }
                }

                ringThoughtId = previousId;
                // An empty history ends with a null id, which falls back to the home thought.
                GoToThought(ringThoughtId ?? _x__x_x__x___x_______x_x.HomeThoughtId, true, null);
            }
            else if (flag && !IsEmbedded)
            {
                Guid? previousId;
                // Same walk for a hard-forgotten active thought, but it stops at the first
                // existing entry with no ForgottenDateTime, whatever the parse says about it.
                while (true)
                {
                    NavigationHistory.GoBack();
                    previousId = NavigationHistory.CurrentId();
                    if (previousId.HasValue && !GetThought(previousId.Value).Exists())
                    {
                        continue;
                    }

                    if (!previousId.HasValue)
                    {
                        break;
                    }

                    if (!GetThought(previousId.Value).Thought.ForgottenDateTime.HasValue)
                    {
                        break;
                    }
                }

                ringThoughtId = previousId;
                GoToThought(ringThoughtId ?? _x__x_x__x___x_______x_x.HomeThoughtId, true, null);
            }
            else
            {
                var reloaded = RefreshKnot(activeThought.Id, true, false);
                // An active thought that the parse does not mention and that no longer matches the
                // filter is queued as pending instead of being dropped.
                if (!Parse.Includes(activeThought.Id) && filter != null && reloaded.Exists() &&
                    !filter.Matches(reloaded.Data))
                {
                    Parse.AddPending(activeThought.Id, false);
                }

                if (_memoryRing != null)
                {
                    // Only one of SendDeletes and RequestSync is sent: the sync request goes out
                    // only when no deletes were sent.
                    bool notified = false;
                    if (Parse.ShouldNotify)
                    {
                        _memoryRing.Communicator?.SendDeletes(Parse.Scope, Parse.DeleteIds);
                        notified = true;
                    }

                    _memoryRing.Refresh();
                    if (!notified)
                    {
                        _memoryRing.Communicator?.RequestSync();
                    }
                }
            }

            ___xxx_xxxxx__x_xx__x__(false);
        }

        public Preference GetCurrentPreference()
        {
            // Looks up the preference under the key held by _x__x_x__x___x_______x_x and returns
            // only its Item.
            return _xxx_xx_x_____x_xx____.GetPreference(_x__x_x__x___x_______x_x.PreferenceKey).Item;
        }
    }
}
