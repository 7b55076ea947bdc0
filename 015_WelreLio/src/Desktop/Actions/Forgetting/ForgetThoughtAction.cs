/*
 * Offers a destructive action that marks the active normal thought as forgotten rather than
 * deleting it, then refreshes the plex and thought list. It complements the delete action. It is
 * visible only for normal thoughts not yet forgotten, and it is hidden while a configured Shift or
 * Alt modifier is held, the state in which delete is always shown. IsEnabled also refuses during
 * note generation, for shortcuts while search is active, for the home thought, without edit
 * rights, and for non-normal kinds.
 */
using WelreLio;
using WelreLio.Client.ActionExecution;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Shell;
using Xwt;

namespace WelreLio.Desktop.Actions.Forgetting
{
    [Action("Thought.ForgetThought")]
    public class ForgetThoughtAction : BrainAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }

            Thought thought = ((BrainSession)BrainAction.Brain).GetThoughtEntry(BrainAction.ActiveThought.Id).Thought;

            if (context.Source == ActionSource.Shortcut && BrainAction.Search.IsActive)
            {
                return false;
            }

            // Only normal thoughts other than the home thought qualify. Types, tags and other
            // kinds are left to delete.
            return BrainAction.IsBrainOpen &&
                    BrainAction.CanEdit &&
                    ((BrainSession)BrainAction.Brain).Metadata.HomeThoughtId != BrainAction.ActiveThought.Id &&
                    thought.Kind == ThoughtKind.Normal;
        }

        public override bool IsDestructive => true;

        public override bool IsVisible(ActionContext context)
        {
            if (!BrainAction.IsBrainOpen)
            {
                return false;
            }

            // Holding the configured modifier hides forget so that only the delete item appears.
            if (KeyboardOptions.UseShiftModifier && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) ||
                KeyboardOptions.UseAltModifier && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                return false;
            }

            Thought thought = ((BrainSession)BrainAction.Brain).GetThoughtEntry(BrainAction.ActiveThought.Id).Thought;

            // The property pattern also fails on a null Thought, hiding the item instead of
            // throwing. Already forgotten thoughts are excluded.
            return thought is { ForgottenDateTime: null, Kind: ThoughtKind.Normal };
        }

        public override string GetTitle(ActionContext context) =>
            Localizer.GetText(Decrypt("\u0003(#8=\r\u000E_", "\u0090®J¶;p") + MenuSuffix,
                new string[] { BrainAction.ActiveThought == null ? "" : BrainAction.ActiveThought.Name });

        protected override void OnExecute(ActionContext context)
        {
            // Forgetting is delegated to Operations, and the refreshes below run after it returns
            // without inspecting any result.
            BrainAction.Operations.ForgetActiveThought();
            // Plex and ThoughtList may be null, so each view is refreshed only when present.
            if (((BrainSession)BrainAction.Brain).Plex is not null)
            {
                ((BrainSession)BrainAction.Brain).Plex.Refresh();
            }
            if (((BrainSession)BrainAction.Brain).ThoughtList is not null)
            {
                ((BrainSession)BrainAction.Brain).ThoughtList.Reload();
            }
        }

        /// <summary>
        /// XOR decoding of the title key. The key is the sum of the first four keyText chars, and
        /// each char is XORed with (key + 7i) % 255, so applying it twice restores the input.
        /// </summary>
        private static string Decrypt(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(data);
        }
    }
}
