/*
 * Command that starts the upgrade flow through Upgrader.StartUpgrade; its label is replaced by a
 * decoded string when AppState.IsPaidEdition is set, and otherwise falls back to the base label.
 */
namespace WelreLio.Desktop.Commands {
    [CommandId("Application.Upgrade")]
    public class UpgradeCommand : AppCommand {
        public override string DisplayName {
            get {
                if (AppState.IsPaidEdition) {
                    return Decode("\u0093¸³\u0088\u008D\u009D\u009E,H`grLORN('!x\u0008\u0014\u000C\0\u0018äâÝðîÕÃÒÝÌ", "X\u001DÊ\u0090½R");
                }
                return base.DisplayName;
            }
        }
        protected override void OnExecute(CommandContext context) {
            Upgrader.StartUpgrade();
        }
        private static string Decode(string text, string key) {
            // Only the first four key chars form the seed, so a key shorter than four chars throws
            // IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
