/*
 * Defines the command that permanently deletes the selected thought from the open brain. It is
 * shown when the thought is already forgotten or is not a normal thought, and also for any thought
 * while the platform modifier is held (Alt on Windows, Shift on Mac). It is disabled for the home
 * thought and for shortcuts used while text is being edited. After a successful delete it closes
 * the detail view and redraws the plex.
 */
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Model;
using Xwt;
namespace WelreLio.UI.Menus
{
    [CommandId("Thought.DeleteThought")]
    public class DeleteThoughtCommand : MenuCommand {
        public override bool CanExecute(CommandContext context) {
            // A shortcut fired while text is being edited is refused, so the key press does not
            // delete the thought.
            if (context.Source == CommandSource.Shortcut && MainWindow.IsEditingText)
                return false;
            return IsBrainOpen && IsEditable && CurrentBrain.Info.HomeThoughtId != SelectedEntity.Id;
        }
        public override bool IsVisible(CommandContext context) {
            if (!IsBrainOpen)
                return false;
            Thought thoughtNode = CurrentBrain.FindThought(SelectedEntity.Id).Thought;
            // Holding the modifier shows this command for any thought, including normal
            // unforgotten ones; ForgetThoughtCommand hides itself under the same condition.
            if (WelreLio.Core.Platform.IsWindows && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt)
                || WelreLio.Core.Platform.IsMac && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                return true;
            return thoughtNode.ForgottenDateTime.HasValue || !(thoughtNode.Kind == ThoughtKind.Normal);
        }
        public override bool IsDestructive {
            get {
                return true;
            }
        }
        public override string GetLabel(CommandContext context) {
            // The localization key is the decoded prefix plus KeySuffix, and the selected
            // thought's name is the format argument, or an empty string when nothing is selected.
            return Localizer.GetString(Decode("ÈýôÍÆÀÑ\u0092", "K\u008Fý²§&\u0090") + KeySuffix, new string[] {
                SelectedEntity == null ? "" : SelectedEntity.Name
            });
        }
        protected override void Execute(CommandContext context) {
            // The id is removed from the selection history before the delete is attempted, whether
            // or not the delete succeeds.
            SelectionHistory.Remove(SelectedEntity.Id);
            if (CurrentBrain.DeleteThought(SelectedEntity.Id).Succeeded()) {
                if (MainWindow.IsDetailViewOpen)
                    MainWindow.DetailView.OnCloseClicked(null, null);
                if (CurrentBrain.Plex != null)
                    CurrentBrain.Plex.Redraw();
            }
        }

        private static string Decode(string text, string key) {
            // The first four key characters are summed into a seed, so the key needs at least four
            // characters. Each character is then XORed with (seed + 7·index) mod 255, which keeps
            // the mask between 0 and 254; for example, seed 300 at index 2 gives (300 + 14) mod
            // 255 = 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

#region Constructorss

        public DeleteThoughtCommand()
        {
        }

#endregion
    }
}
