/*
 * Defines three commands that act on the selected thought of the open brain: delete, duplicate and
 * forget. Each class is registered under a command id by its attribute and overrides the
 * BrainCommand hooks: CanExecute for enablement, IsVisible for whether it is shown, GetLabel for
 * its text, and ExecuteCore for the action. Delete and Forget are both marked destructive and
 * split visibility between them: holding an enabled permanent-delete modifier hides Forget and
 * shows Delete. Each class has its own private copy of Decode, which turns stored strings into
 * localization keys and a logger name.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Logging;

namespace WelreLio.Desktop.Commands
{
    [Command("Thought.DeleteThought")]
    public class DeleteThoughtCommand : BrainCommand
    {
        /// <summary>
        /// A keyboard-sourced request is refused while text is being edited, so the key press stays
        /// with the text editor. The brain's home thought can never be deleted.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (context.Source == CommandSource.Keyboard && MainWindow.IsEditingText)
            {
                return false;
            }
            return IsBrainOpen && CanEditBrain && Brain.Info.HomeThoughtId != SelectedThought.Id;
        }

        public override bool IsVisible(CommandContext context)
        {
            if (!IsBrainOpen)
            {
                return false;
            }
            // Delete is shown for any thought while Shift or Alt is held and the matching
            // preference is on. Otherwise it is shown only for thoughts that are already forgotten
            // or are not of the Normal kind.
            var thought = Brain.GetThoughtEntry(SelectedThought.Id).Thought;
            if (Preferences.ShiftDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift)
                || Preferences.AltDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                return true;
            }
            return thought.ForgottenDateTime.HasValue || thought.Kind != ThoughtKind.Normal;
        }

        public override bool IsDestructive
        {
            get { return true; }
        }

        public override string GetLabel(CommandContext context)
        {
            // The label's localization key is the decoded text plus LabelSuffix. The selected
            // thought's name is its format argument, or an empty string when nothing is selected.
            return Localizer.GetText(Decode("èÝÔ\u00AD¦\u00A0±ò", "¼äå$\u0002Ô°}Ï²") + LabelSuffix,
                new[] { SelectedThought == null ? "" : SelectedThought.Name });
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // The thought leaves the recent list before the delete is attempted, so it is removed
            // there even if the delete fails.
            RecentThoughts.Remove(SelectedThought.Id);
            if (Brain.DeleteThought(SelectedThought.Id).IsSuccess())
            {
                // These views are refreshed only after a successful delete, and only if they are
                // open. The search panel handler is called with null sender and arguments.
                if (MainWindow.IsSearchVisible)
                {
                    MainWindow.SearchPanel.OnThoughtsChanged(null, null);
                }
                if (Brain.ForgottenThoughtsView != null)
                {
                    Brain.ForgottenThoughtsView.Refresh();
                }
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, cast to char. Character i is
        /// XORed with (seed + 7i) % 255, because % binds tighter than ^. The mask is therefore
        /// always below 255 and changes only the low byte, and running the same key twice restores
        /// the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("Thought.DuplicateThought")]
    public class DuplicateThoughtCommand : BrainCommand
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\:ïêãôòÇÙ\u009FüÊ¶¡½¸\u0083\u009D\u0095£\u0096ixssVj_ZS$\"7", ""));

        public override bool CanExecute(CommandContext context)
        {
            // Duplication is blocked while note generation is running or waiting for confirmation.
            if (NoteGenerationState.IsNoteGenerationInProgress || NoteGenerationState.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            // Type and Tag thoughts cannot be duplicated.
            return IsBrainOpen && CanEditBrain
                && (SelectedThought as Thought).Kind != ThoughtKind.Type
                && (SelectedThought as Thought).Kind != ThoughtKind.Tag;
        }

        public override bool IsVisible(CommandContext context)
        {
            // Visibility mirrors CanExecute, so the command is hidden rather than shown disabled.
            return CanExecute(context);
        }

        public override string GetLabel(CommandContext context)
        {
            return Localizer.GetText(Decode("h]T-& 1r", "0kÔº") + LabelSuffix, 0, false);
        }

        protected override void ExecuteCore(CommandContext context)
        {
            try
            {
                var thought = SelectedThought as Thought;
                // The single id is wrapped in a list. The resulting Item is applied through
                // ThoughtImport, and navigation then runs from the original selection to the
                // duplicate's first thought.
                var duplicate = Brain.DuplicateThoughts(new List<Guid> { thought.Id }, true).Item;
                ThoughtImport.Apply(duplicate);
                ThoughtNavigation.Activate(SelectedThought, duplicate.GetFirstThought(), true);
                var notification = Notification.Create(
                    Localizer.GetText(Decode("", "\u008DòÕÛ^spþ9L"), 0, false),
                    Brain.Name,
                    Brain.Info.Id,
                    Notification.NotificationType.Success,
                    NotificationScope.Local);
                NotificationCenter.Current.Post(notification);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is logged with code 44 and shown as an error with
                // the exception message. Because posting is inside the try, no success
                // notification appears after a failure.
                Log.Error(LogText.Format(Decode("", ""), ex), 44);
                NotificationCenter.Current.ShowError(Localizer.GetText(Decode("", "R¤8©«õ[Þæ·ã"), 0, false), ex.Message);
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("Thought.ForgetThought")]
    public class ForgetThoughtCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            if (NoteGenerationState.IsNoteGenerationInProgress || NoteGenerationState.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            // The entry is fetched before the keyboard check, so the lookup runs even when the
            // request is later refused.
            var thought = Brain.GetThoughtEntry(SelectedThought.Id).Thought;
            if (context.Source == CommandSource.Keyboard && MainWindow.IsEditingText)
            {
                return false;
            }
            return IsBrainOpen && CanEditBrain
                && Brain.Info.HomeThoughtId != SelectedThought.Id
                && thought.Kind == ThoughtKind.Normal;
        }

        public override bool IsDestructive
        {
            get { return true; }
        }

        public override bool IsVisible(CommandContext context)
        {
            if (!IsBrainOpen)
            {
                return false;
            }
            // Holding an enabled permanent-delete modifier hides Forget, so that same gesture
            // shows Delete in its place.
            if (Preferences.ShiftDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift)
                || Preferences.AltDeletesPermanently && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                return false;
            }
            var thought = Brain.GetThoughtEntry(SelectedThought.Id).Thought;
            return thought != null && !thought.ForgottenDateTime.HasValue && thought.Kind == ThoughtKind.Normal;
        }

        public override string GetLabel(CommandContext context)
        {
            return Localizer.GetText(Decode("ìÙÐ©ª¼½Î", "ÎÅì.ÜPÐ") + LabelSuffix,
                new[] { SelectedThought == null ? "" : SelectedThought.Name });
        }

        protected override void ExecuteCore(CommandContext context)
        {
            // Unlike Delete, no success result is checked here. The forgotten-thoughts view and
            // the timeline are refreshed whenever they are open.
            Editor.ForgetSelection();
            if (Brain.ForgottenThoughtsView != null)
            {
                Brain.ForgottenThoughtsView.Refresh();
            }
            if (Brain.TimelineView != null)
            {
                Brain.TimelineView.Update();
            }
        }

        private static string Decode(string text, string key)
        {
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
