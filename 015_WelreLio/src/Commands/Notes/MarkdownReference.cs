/*
 * Menu command that opens a link decoded at run time by Unscramble and shows it in the property
 * browser.
 */
using WelreLio.CoreUi;

namespace WelreLio.Commands.Notes
{
    [Command("Notes.MarkdownReference")]
    public class MarkdownReference : TextAssistantCommandBase
    {
        public override void Run(TextAssistant parent)
        {
            LinkOpener.Open(Unscramble("ª½¤§\u00ADßÃÜ\u008Du~>cv@NA[(&a52\tD\u0016\u0016ãô¡øýÑÁÕ×È¨à½µ\u0084\u0086", "\u001F\u00084g\u000C&!¢CÖ"), showInPropertyBrowser: true);
        }

        /// <summary>
        /// Uses the same transform as in GenerateSectionCommand: character i is XORed with (the sum
        /// of the key's first four characters + 7·i) mod 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char num = unchecked((char)(key[0] + key[1] + key[2] + key[3]));
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num) + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
