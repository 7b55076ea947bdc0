/*
 * Restores the client's thought view from a RestoreState. A closing restore only repositions the
 * thought pane and forgets or removes the visual of each pane thought. Any other restore removes
 * deleted thoughts from the UI and adds new ones. When a current link exists, it then fetches
 * thoughts into ThoughtCache, reselects the restored ones and sends modified or forgotten ones to
 * ThoughtsManager in one batch. Last, it walks back through history if the link itself was deleted
 * or forgotten, or reselects the link and refits the canvas otherwise. GetLocalThought returns the
 * record found for LocalThoughtId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
    public partial class ClientProtocol
    {
        private static string DecodeString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Applies a RestoreState in a fixed order: UI removals, then additions, then fetching,
        /// selection, batched updates and navigation, and finally RefreshSelection.
        /// </summary>
        public void Restore(RestoreState restore)
        {
            // A state that is not restorable leaves everything unchanged.
            if (!restore.IsRestorable())
            {
                return;
            }

            // The closing branch returns here whether or not UiCoordinator exists, so none of the
            // add, remove or select steps below run for it.
            if (restore.IsClosing)
            {
                if (UiCoordinator != null)
                {
                    UiCoordinator.ThoughtsManager?.UpdateThoughtsAtPosition(
                            restore.ThoughtPosition, restore.ThoughtPaneThoughtIds);

                    foreach (var id in restore.ThoughtPaneThoughtIds)
                    {
                        var kind = GetThoughtChangeKind(id);

                        // Each pane thought's visual is requested with that thought's change kind.
                        // Only a successful result has its Notes passed on, and failures are
                        // skipped without error.
                        var visual = GetVisual(id, kind, false, false, false, DecodeString("ùÑ±©\u00A0", "Åaç¨KYÖ5"));
                        if (visual.IsSuccess())
                        {
                            Visuals.Commander.ForgetOrRemove(___x_x______x_x__x, id, kind, visual.Notes);
                        }
                    }
                }

                return;
            }

            // Deletions are applied before additions, and both are skipped when UiCoordinator is
            // null.
            var thoughtsToDelete = restore.Thoughts.Where(qq => qq.IsDeleted).Select(qq => qq.Id);
            UiCoordinator?.RemoveThoughts(thoughtsToDelete, false, true);

            var thoughtsToAdd = restore.Thoughts.Where(qq => qq.IsNew).Select(qq => qq.Id);
            UiCoordinator?.AddThoughts(thoughtsToAdd);

            if (restore.ShouldRestoreSelectedLinkState)
            {
                // Nothing in this method undoes this freeze.
                UiCoordinator?.FreezeFocusRestorer(true);
            }

            // All the steps below need a current link. Without one, only the UI removals and
            // additions above have taken effect.
            var link = _x___x_xxx___xx__x_x_x_x;
            if (link != null)
            {
                // Union drops ids that both sources share before the single fetch.
                var thoughtIds = _____xxx__x_xx___xxxxxxx.GetThoughtIds().Union(_______x___xxx___xxxx__x.GetThoughtIds()).ToList();

                var fetched = FetchThoughts(thoughtIds, IsReadOnly);
                ThoughtCache.Add(fetched.Thoughts);

                var restoreThought = ThoughtFilter;
                // ToArray fixes the id list first. Each non-deleted id is selected when there is
                // no filter or the filter keeps it. DeadThoughtException is swallowed so that one
                // dead thought does not stop the rest.
                foreach (var id in restore.Thoughts.Where(qq => !qq.IsDeleted).Select(qq => qq.Id).ToArray())
                {
                    if (restoreThought == null || restoreThought.Keep(new[] { id }))
                    {
                        try
                        {
                            SelectThought(id, false, false);
                        }
                        catch (DeadThoughtException) { }
                    }
                }

                // Forgotten thoughts are left out here and sent further down as Forgotten updates.
                var coords = restore.VisibleThoughts.Where(qq => !qq.IsForgotten).Select(qq => qq.Id);

                UpdateThoughts(coords);

                if (restore.ShouldRestoreSelection)
                {
                    _x_xxx___xxx_xx_xx_x___.Selection = _xxxxx__xxx______xx____x.Selection;
                    SaveSelection();
                }

                // Focus returns to the link only when another thought is marked for focus and the
                // link was deleted, or was forgotten during an undo.
                if (UiCoordinator != null && UiCoordinator.ThoughtIdToFocusOn.HasValue && UiCoordinator.ThoughtIdToFocusOn != link.Id)
                {
                    bool forgotten = restore.Thoughts.Count(qq => qq.Id == link.Id && qq.IsForgotten) != 0 && restore.Mode == RestoreMode.Undo;
                    bool deleted = restore.Thoughts.Count(qq => qq.Id == link.Id && qq.IsDeleted) != 0;
                    if (forgotten | deleted)
                    {
                        UiCoordinator.FocusThought(link);
                    }
                }

                bool linkForgotten = restore.Thoughts.Any(qq => qq.Id == link.Id && qq.IsForgotten) && restore.Mode == RestoreMode.Undo;
                bool linkDeleted = restore.Thoughts.Any(qq => qq.Id == link.Id && qq.IsDeleted);
                var forgottenIds = restore.VisibleThoughts.Where(qq => qq.IsForgotten).Select(qq => qq.Id).ToList();
                var updatedIds = restore.Thoughts.Where(qq => qq.IsModified).Select(qq => qq.Id).ToList();

                if (forgottenIds.Count > 0 || updatedIds.Count > 0)
                {
                    // Updated entries are queued before forgotten ones, and all go to
                    // ThoughtsManager in one call.
                    List<ThoughtsManager.ThoughtUpdate> actions = new List<ThoughtsManager.ThoughtUpdate>();

                    foreach (var id in updatedIds)
                    {
                        actions.Add(new ThoughtsManager.ThoughtUpdate(id, ThoughtChange.ChangeKind.Updated, ThoughtsManager.Control.Regular));
                    }

                    foreach (var id in forgottenIds)
                    {
                        actions.Add(new ThoughtsManager.ThoughtUpdate(id, ThoughtChange.ChangeKind.Forgotten, ThoughtsManager.Control.Regular));
                    }

                    UiCoordinator?.ThoughtsManager?.UpdateThoughts(actions);
                }

                if (linkDeleted)
                {
                    Guid? previousId;
                    // Steps back through history, skipping entries whose GetThought fails, and
                    // stops at the first entry that is not in the restore. For example, with
                    // history A, B, link and B also deleted here, it passes B and stops at A. With
                    // no current id it falls back to HomeThoughtId.
                    while (true)
                    {
                        _____xxx__x_xx___xxxxxxx.GoBack();
                        previousId = _____xxx__x_xx___xxxxxxx.GetCurrent();
                        if (previousId.HasValue)
                        {
                            if (!GetThought(previousId.Value).IsSuccess())
                            {
                                continue;
                            }
                        }
                        if (!previousId.HasValue || restore.Thoughts.Count(qq => qq.Id == previousId) == 0)
                        {
                            break;
                        }
                    }
                    Navigate(previousId ?? _x_xxx___xxx_xx_xx_x___.HomeThoughtId, true, null);
                }
                else if (linkForgotten && !IsReadOnly)
                {
                    Guid? previousId;
                    // Same walk for a forgotten link, done only when the view is writable. It
                    // stops at the first reachable thought that has no ForgottenDateTime.
                    while (true)
                    {
                        _____xxx__x_xx___xxxxxxx.GoBack();
                        previousId = _____xxx__x_xx___xxxxxxx.GetCurrent();
                        if (previousId.HasValue)
                        {
                            if (!GetThought(previousId.Value).IsSuccess())
                            {
                                continue;
                            }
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
                    Navigate(previousId ?? _x_xxx___xxx_xx_xx_x___.HomeThoughtId, true, null);
                }
                else
                {
                    // If the restore does not name the link and a filter exists that does not
                    // cover the selection data, the link is marked inactive.
                    var selection = SelectThought(link.Id, true, false);
                    if (!restore.ContainsThought(link.Id)
                        && restoreThought != null
                        && selection.IsSuccess()
                        && !restoreThought.Covers(selection.Data))
                    {
                        restore.SetActiveThought(link.Id, false);
                    }

                    if (UiCoordinator != null)
                    {
                        bool positionUpdated = false;
                        // Only one of the two runs: a positioned update, or a plain Refresh after
                        // FitIntoCanvas.
                        if (restore.ShouldUpdatePosition)
                        {
                            UiCoordinator.ThoughtsManager?.UpdateThoughtsAtPosition(restore.ThoughtPosition, restore.ThoughtPaneThoughtIds);
                            positionUpdated = true;
                        }
                        UiCoordinator.FitIntoCanvas();
                        if (!positionUpdated)
                        {
                            UiCoordinator.ThoughtsManager?.Refresh();
                        }
                    }
                }

                // Runs after every branch inside the link block.
                RefreshSelection(false);
            }
        }

        public ThoughtRecord GetLocalThought()
        {
            // Returns the Item of the Find result directly, with no success check.
            return __xxx_x___xx___xxxx_xx_x.Find(_x_xxx___xxx_xx_xx_x___.LocalThoughtId).Item;
        }
    }
}
