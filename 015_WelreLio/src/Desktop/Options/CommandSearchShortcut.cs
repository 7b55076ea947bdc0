/*
 * Defines the Options.CommandSearch command, which moves the user to the active window's search
 * box. When run, it hides the navigator's search, closes every popup, focuses the search box and
 * fills it with a string built by Decode.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("Options.CommandSearch")]
    public class CommandSearchShortcut : AppCommand
    {
        /// <summary>
        /// Enabled only while a window is active, because Execute uses ActiveWindow with no null
        /// check.
        /// </summary>
        public override bool CanExecute(CommandParameter parameter) => AppCommand.HasActiveWindow;

        protected override void Execute(CommandParameter parameter)
        {
            AppCommand.ActiveWindow.Navigator.SetSearchVisible(false);
            PopupManager.CloseAll();
            AppCommand.ActiveWindow.SearchBox.SetFocus();
            AppCommand.ActiveWindow.SearchBox.SearchText = Decode("¸", "\u0090Ð,\nÒa©\u009Ae!d");
        }

        public override bool RestoresFocus => false;

        /// <summary>
        /// Each character is XORed with (seed + 7 × i) mod 255, where seed is the sum of the key's
        /// first four characters, cut to 16 bits by the char cast. The key must have at least four
        /// characters or the indexing throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
