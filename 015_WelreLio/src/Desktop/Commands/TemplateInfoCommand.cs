/*
 * Shows a two-choice prompt; picking the first choice creates the templates folder if needed and
 * opens it in the system shell. The command is enabled only when the app can show templates, and
 * all prompt texts come from the local Decode helper through Localizer.Localize.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Attachment.TemplateInfo")]
    public class TemplateInfoCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return App.CanShowTemplates;
        }

        /// <summary>
        /// XORs each character with (sum of the key's first four chars + 7*i) mod 255; a key
        /// shorter than four characters makes the indexing throw.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (num + i * 7) % 255);
            }
            return new string(array);
        }

        protected override void Execute(CommandContext context)
        {
            string text = Localizer.Localize(Decode("»t|{ys\nrWJ", "ó\r\u0014äÃÒ,+"), 0, false);
            string text2 = Localizer.Localize(Decode("MciPD\\\u0017\u000E(", ""), 0, false);
            // The result is compared with the first button text, so only that choice opens the
            // folder.
            if (App.Notifications.ShowChoice(Localizer.Localize(Decode("", "¡:êú[Xa"), 0, false), Localizer.Localize(Decode("ÚÏÉÚÐÒ·\u009C¸½¨È¬\u0090\u009F-^tuoJL@^1\u000F?;:\0\u001E:\u0014çç", "Ê&\u007F)á\u008FK\t¥\u000C"), 0, false), new string[]
            {
                text,
                text2
            }) == text)
            {
                string text3 = App.Paths.GetTemplatesFolder();
                // CreateDirectory does nothing when the folder already exists, so the folder can
                // also be opened the first time.
                System.IO.Directory.CreateDirectory(text3);
                Shell.OpenFolder(text3);
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decode("¹\u009C\u009EAxpqq\u0008iQH)=?'p&\u0003\u001E\u0017àæëå³ðÎßÉ¬¦º°\u0095\u008D\u008C\u009E»ojctrG", "ë©¥²!\\"));
    }
}
