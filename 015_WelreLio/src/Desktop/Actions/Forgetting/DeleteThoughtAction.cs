/*
 * Offers a destructive action that deletes the active thought from the open brain session.
 * IsEnabled blocks it for the home thought, when editing is not allowed, and for shortcuts while
 * search is active. IsVisible shows it for thoughts that are already forgotten or not of the
 * normal kind, or for any thought while a configured Shift or Alt modifier is held. OnExecute
 * removes the thought from history, deletes it, and on success closes an open search panel and
 * refreshes the plex.
 */
using WelreLio;
using WelreLio.Client.ActionExecution;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Shell;
using Xwt;

namespace WelreLio.Desktop.Actions.Forgetting
{
    [Action("Thought.DeleteThought")]
    public class DeleteThoughtAction : BrainAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            // Shortcut invocations are refused while search is active. Other sources fall through
            // to the normal checks.
            if (context.Source == ActionSource.Shortcut && BrainAction.Search.IsActive)
            {
                return false;
            }

            // The home thought of the session can never be deleted, even when a brain is open and
            // editable.
            return BrainAction.IsBrainOpen &&
                   BrainAction.CanEdit &&
                   ((BrainSession)BrainAction.Brain).Metadata.HomeThoughtId != BrainAction.ActiveThought.Id;
        }

        public override bool IsVisible(ActionContext context)
        {
            if (!BrainAction.IsBrainOpen)
            {
                return false;
            }

            Thought thought = ((BrainSession)BrainAction.Brain).GetThoughtEntry(BrainAction.ActiveThought.Id).Thought;

            if (KeyboardOptions.UseShiftModifier && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) ||
                KeyboardOptions.UseAltModifier && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                // "advanced" mode - always show item
                return true;
            }

            // Without the modifier, delete is offered only for forgotten thoughts or non-normal
            // kinds. ForgetThoughtAction covers normal thoughts that are not yet forgotten.
            return thought.ForgottenDateTime.HasValue || thought.Kind != ThoughtKind.Normal;
        }

        public override bool IsDestructive => true;

        public override string GetTitle(ActionContext context)
        {
            return Localizer.GetText(Decrypt("fC^W &+x", "õ3\u0085vD½|\u000B\r\u009D»~ûä\u0010à") + MenuSuffix,
                new string[] { BrainAction.ActiveThought == null ? "" : BrainAction.ActiveThought.Name });
        }

        protected override void OnExecute(ActionContext context)
        {
            // History is cleared before the delete, so the entry is gone even if DeleteThought
            // then reports failure.
            ThoughtHistory.Remove(BrainAction.ActiveThought.Id);
            if (((BrainSession)BrainAction.Brain).DeleteThought(BrainAction.ActiveThought.Id).IsSuccess())
            {
                if (BrainAction.Search.IsOpen)
                {
                    BrainAction.Search.Panel.OnClose(null, null);
                }

                ((BrainSession)BrainAction.Brain).Plex?.Refresh();
            }
        }

        /// <summary>
        /// Reverses the XOR encoding of a menu text key. The key is the sum of the first four chars
        /// of keyText, so keyText needs at least four chars or indexing throws. Each char is XORed
        /// with (key + 7i) % 255. For example, a key of 300 gives mask 45 at i=0 and 52 at i=1.
        /// Because XOR is its own inverse, the same routine encodes and decodes.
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
