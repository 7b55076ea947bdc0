/*
 * Defines the command that forgets the selected thought rather than deleting it. It is shown only
 * for normal thoughts that are not yet forgotten, and it is hidden while the platform modifier is
 * held, the same condition that reveals the delete command. Execution runs the shared forget
 * operation on the current selection and then refreshes the plex and outline views when they
 * exist.
 */
using Xwt;
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.AI;
namespace WelreLio.UI.Menus
{
    [CommandId("Thought.ForgetThought")]
    public class ForgetThoughtCommand : MenuCommand {

        public override bool CanExecute(CommandContext context) {
            // As with duplication, forgetting is blocked while note generation runs or awaits
            // confirmation.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;

            var thoughtNode = CurrentBrain.FindThought(SelectedEntity.Id).Thought;

            if (context.Source == CommandSource.Shortcut && MainWindow.IsEditingText)
                return false;

            // The home thought cannot be forgotten, and only normal thoughts qualify, so tags and
            // types are excluded.
            return IsBrainOpen && IsEditable && CurrentBrain.Info.HomeThoughtId != SelectedEntity.Id && thoughtNode.Kind == ThoughtKind.Normal;
        }

        public override bool IsDestructive {
            get {
                return true;
            }
        }

        public override bool IsVisible(CommandContext context) {
            if (!IsBrainOpen)
                return false;
            // While Alt on Windows or Shift on Mac is held, this item hides so that the delete
            // command takes its place.
            if (WelreLio.Core.Platform.IsWindows && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt)
                || WelreLio.Core.Platform.IsMac && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                return false;
            var thoughtNode = CurrentBrain.FindThought(SelectedEntity.Id).Thought;
            // An already forgotten thought is hidden here, and DeleteThoughtCommand shows itself
            // for exactly that case.
            return thoughtNode != null && !thoughtNode.ForgottenDateTime.HasValue && thoughtNode.Kind == ThoughtKind.Normal;
        }

        public override string GetLabel(CommandContext context) {
            return Localizer.GetString(Decode("tQ(!24\u0005F", "ÑÉ±é\u001Dç(sÑ") + KeySuffix, new string[] {
                SelectedEntity == null ? "" : SelectedEntity.Name
            });
        }

        protected override void Execute(CommandContext context) {
            // Forgetting acts on the current selection through the shared operation. Afterwards
            // the plex is redrawn and the outline reloaded, each only if it exists.
            Operations.ForgetSelected();
            if (CurrentBrain.Plex != null)
                CurrentBrain.Plex.Redraw();
            if (CurrentBrain.Outline != null)
                CurrentBrain.Outline.Reload();
        }

        /// <summary>
        /// Decodes label keys by XORing each character with (sum of the first four key characters +
        /// 7·index) mod 255, so the key must hold at least four characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
