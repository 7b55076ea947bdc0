/*
 * Merges the selected thoughts into one after checking write access and refusing when the central
 * thought is selected. Execute scans the selection once. It drops notes and framed thoughts from
 * the selection, gathers candidate targets, and records, for each linked neighbour, the link types
 * that lead to it. The user is then asked to choose a link type for each neighbour that has more
 * than one, and a target when there is more than one candidate. The collected choices go to
 * Brain.MergeThoughts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Utilities;

namespace WelreLio.Desktop.SelectionCommands
{
    [Command("Selection.MergeSelection")]
    public class MergeSelectionCommand : AppCommand
    {
        /// <summary>
        /// The menu entry is shown only when at least one selected thought is neither a note, a
        /// framed thought nor the central thought.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (!AppCommand.HasBrain)
            {
                return false;
            }
            if (!AppCommand.Brain.GetThoughts(AppCommand.Brain.SelectedThoughtIds, true).Thoughts.Any(thought => thought.Kind != ThoughtKind.Note && thought.Kind != ThoughtKind.Framed && thought.Id != AppCommand.Brain.State.CentralThoughtId))
            {
                return false;
            }
            return true;
        }

        public override bool IsEnabled(CommandContext context)
        {
            if (!AppCommand.CanEdit)
            {
                return false;
            }
            // The command is enabled only when at least two selected thoughts resolve, since one
            // thought cannot be merged.
            if (AppCommand.Brain.GetThoughts(AppCommand.Selection.SelectedIds, true).Thoughts.Count <= 1)
            {
                return false;
            }
            return true;
        }

        protected override void Execute(CommandContext context)
        {
            if (!AppCommand.Brain.CheckWriteAccess(false))
            {
                return;
            }
            // The central thought cannot be merged, so a message is shown and nothing is changed.
            bool centralSelected = AppCommand.Selection.SelectedIds.Any(selectedId => AppCommand.Brain.State.CentralThoughtId == selectedId);
            bool proceed = true;
            if (centralSelected)
            {
                Shell.Dialogs.ShowMessage(Localizer.GetText(Unscramble("!\u0005\u0012\u0016îï¡ÛøÖÌ×ê¥««¶¨\u008A\u0085\u009F½ruag2wCETZ", ""), 0, false), Localizer.GetText(Unscramble("", "í£Ý\u008B"), 0, false));
                return;
            }
            Thought target = null;
            List<Thought> targets = new List<Thought>();
            // Maps each neighbour of a selected thought to the ids of the type links on the links
            // that reach it, one entry per link.
            Dictionary<Guid, List<Guid>> linkTypes = new Dictionary<Guid, List<Guid>>();
            // Holds one chosen link type per neighbour and is passed to the merge.
            Dictionary<Guid, Guid> chosenLinkTypes = new Dictionary<Guid, Guid>();
            List<Guid> noteIds = new List<Guid>();
            foreach (Guid selectedId in AppCommand.Selection.SelectedIds)
            {
                Thought thought = AppCommand.Brain.FindThought(selectedId).Thought;
                if (thought != null)
                {
                    string iconPath;
                    // Notes and framed thoughts are only collected here, to be taken out of the
                    // selection later.
                    if (thought.Kind == ThoughtKind.Note || thought.Kind == ThoughtKind.Framed)
                    {
                        noteIds.Add(thought.Id);
                    }
                    else
                    {
                        iconPath = null;
                        // Only file-based icons have a path to compare, so other icon kinds leave
                        // iconPath null.
                        if (thought.Icon.IconType == IconSource.Filename)
                        {
                            iconPath = AppCommand.Brain.Store.Icons.GetIconPath(thought.Id);
                        }
                        // Because && binds tighter than ||, the Contains check guards only the
                        // type test. The thought becomes a candidate if it is new and has a type
                        // no candidate shares, or if its background colour, foreground colour or
                        // icon file differs from every candidate's. For example, two thoughts with
                        // no type, colours or icon give no candidates at all.
                        if (!targets.Contains(thought) && (thought.TypeId.HasValue && !targets.Any(other => other.TypeId == thought.TypeId)) || (thought.BackgroundColorInt.HasValue && !targets.Any(other => other.BackgroundColorInt == thought.BackgroundColorInt)) || (thought.ForegroundColorInt.HasValue && !targets.Any(other => other.ForegroundColorInt == thought.ForegroundColorInt)) || (!string.IsNullOrEmpty(iconPath) && !targets.Any(other => PathHelper.PathsEqual(AppCommand.Brain.Store.Icons.GetIconPath(other.Id), iconPath))))
                        {
                            targets.Add(thought);
                        }
                        foreach (Link link in AppCommand.Brain.GetLinks(thought.Id, false, true).Data.Links)
                        {
                            if (link.TypeId.HasValue)
                            {
                                Link typeLink = AppCommand.Brain.FindLink(link.TypeId.Value).Link;
                                // Picks the far end of the link, whichever side the thought sits
                                // on.
                                Guid otherId = link.ThoughtIdA == thought.Id ? link.ThoughtIdB : link.ThoughtIdA;
                                if (typeLink != null)
                                {
                                    if (linkTypes.Keys.Contains(otherId))
                                    {
                                        linkTypes[otherId].Add(typeLink.Id);
                                    }
                                    else
                                    {
                                        linkTypes.Add(otherId, new List<Guid> {typeLink.Id});
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Notes leave the selection with a warning, but the merge still goes ahead with the
            // rest.
            if (noteIds.Count > 0)
            {
                AppCommand.Selection.Remove(noteIds, false);
                Notification notification = Notification.Create(Localizer.GetText(Unscramble("})&\":;M'\u0014\n\u0018ãÞñ÷ÇÊÄÞÑ«\u0089¡¨\u008E\u009AÁ¢\u009CbXjjDf@BT\"\"18\u0014\u000E\u0001\u001B", "ßF0â\u0084ô,7K"), 0, false), AppCommand.Brain.BrainId, AppCommand.Brain.State.SessionId, Notification.Level.Warning, NotificationActions.None);
                Shell.Dialogs.ShowNotification(notification);
            }
            foreach (Guid thoughtId in linkTypes.Keys)
            {
                // For example, if neighbour X is linked to A by type T1 and to B by type T2, its
                // list is [T1, T2], so the user must pick. A single entry is taken without asking.
                if (linkTypes[thoughtId].Count > 1)
                {
                    LinkTypeChoiceDialog dialog = new LinkTypeChoiceDialog(AppCommand.Brain, thoughtId, linkTypes);
                    dialog.Run(AppCommand.MainWindow);
                    // Cancelling any one choice stops the loop and skips the whole merge. The
                    // choices made so far are dropped.
                    if (dialog.SelectedLinkType == null || !dialog.Confirmed)
                    {
                        proceed = false;
                        break;
                    }
                    chosenLinkTypes.Add(thoughtId, dialog.SelectedLinkType.Id);
                }
                else
                {
                    chosenLinkTypes.Add(thoughtId, linkTypes[thoughtId][0]);
                }
            }
            if (proceed)
            {
                MergeResult result = new MergeResult();
                MergeTargetDialog targetDialog = null;
                // Several candidates mean the user picks the surviving thought in a dialog.
                // Cancelling it records an error instead of merging.
                if (targets.Count > 1)
                {
                    targetDialog = new MergeTargetDialog(AppCommand.Brain, targets);
                    targetDialog.Run(AppCommand.MainWindow);
                    if (targetDialog.SelectedThought != null)
                    {
                        result = AppCommand.Brain.MergeThoughts(new List<Guid>(Workspace.ActiveSelection.SelectedIds), targetDialog.SelectedThought.Id, chosenLinkTypes, Shell.MergeMode.AttachmentsAndLinks);
                    }
                    else
                    {
                        result.Errors.Add(Unscramble("éÛÂÏ\u00AD©§\u00AD\u0085Ç\u008D\u009A\u0092bg{zT\u0007G[\u001C0/==<\u0012\u0004\u001B\u0015¢èþó¾ËÃ\u0093Ê³¡¢·¯\u009DË¦\u0091n}h~i\u0004HZV3\" {", "F§mM\u000B5HM\u0016\u0089ßf5"));
                    }
                }
                else if (targets.Count == 1)
                {
                    target = targets.ElementAt(0);
                    result = AppCommand.Brain.MergeThoughts(new List<Guid>(AppCommand.Selection.SelectedIds), target.Id, chosenLinkTypes, Shell.MergeMode.AttachmentsAndLinks);
                }
                else
                {
                    // With no candidate, Guid.Empty is passed as the target id.
                    result = AppCommand.Brain.MergeThoughts(new List<Guid>(AppCommand.Selection.SelectedIds), Guid.Empty, chosenLinkTypes, Shell.MergeMode.AttachmentsAndLinks);
                }
                // Only a successful merge clears the selection and returns keyboard focus to the
                // canvas.
                if (result.IsSuccess())
                {
                    AppCommand.Selection.Clear();
                    AppCommand.View.Canvas.SetFocus();
                }
            }
        }

        public override string GetTitle(CommandContext context)
        {
            // With one thought selected, the title shows that thought's name. Any other count,
            // including zero, uses the plural text with the count.
            int num = AppCommand.Selection.SelectedIds.Count;
            if (num == 1)
            {
                string name = AppCommand.Brain.Store.LoadThoughts(AppCommand.Selection.SelectedIds.ToList(), true).ElementAt(0).Name;
                return Localizer.GetText(TextKey, new string[] { name });
            }
            return Localizer.GetText(GetPluralTextKey(num, null), new string[] { num.ToString() });
        }

        public override string GetTooltip(CommandContext context)
        {
            int num = AppCommand.Selection.SelectedIds.Count;
            // Counts of zero or one share the singular tooltip.
            if (num <= 1)
            {
                return Localizer.GetText(TextKey, 1, false);
            }
            return Localizer.GetText(GetPluralTextKey(num, null), 1, new string[] { num.ToString() });
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a char. Each
            // character is then XORed with (seed + 7·i) mod 255. For example, key characters with
            // values 1, 2, 3 and 4 give seed 10 and masks 10, 17 and 24 for the first three
            // positions. XOR is its own inverse, so the same key reverses the result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
