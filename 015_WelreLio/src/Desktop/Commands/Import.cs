/*
 * Opens the import dialog for the active brain screen. The command is enabled only when a user is
 * logged in and the policy does not restrict the feature named by a translated, unscrambled key.
 */
using WelreLio.Client;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.Import")]
    public class Import : MenuCommand
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return App.IsLoggedIn && !App.Policy.IsRestricted(Translation.Get(Unscramble("p-7!'('\u0003\u0010\u0014\u0010á£ÀòÖÅÕ", "êk9©Ó\u0017\u000ElÏ"), 0, false));
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            var importDialog = new ImportDialog(MenuCommand.ActiveBrainScreen);
            importDialog.Run(MenuCommand.MainWindow);
        }

        /// <summary>
        /// Same char XOR as the other commands: the seed is the sum of the key's first four chars,
        /// and position i uses the mask (seed + 7i) mod 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
