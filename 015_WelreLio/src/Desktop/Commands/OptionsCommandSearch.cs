/*
 * Restarts the options-panel command search: available only while the options panel is active, it
 * hides the panel's popup, resets the search state, focuses the entry and then replaces its text
 * with a decoded string.
 */
namespace WelreLio.Desktop.Commands {
    [Command("Options.CommandSearch")]
    public class OptionsCommandSearch : Command {
        public override bool CanInvoke(CommandInvokeArgs args) {
            return Command.IsOptionsActive;
        }

        protected override void InvokeCommand(CommandInvokeArgs args) {
            Command.OptionsPanel.Popup.SetVisible(false);
            CommandSearch.Reset();
            Command.OptionsPanel.Entry.SetFocus();
            Command.OptionsPanel.Entry.Text = Decode("÷", "");
        }


        public override bool IsSecondaryActive => false;

        /// <summary>
        /// Uses the same per-character XOR with a seed taken from the key as the theme commands.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

}
