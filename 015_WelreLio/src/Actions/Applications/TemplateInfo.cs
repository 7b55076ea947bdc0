/*
 * Offers the user a two-option prompt when templates are supported. Choosing the first option
 * creates the templates folder if needed and opens it.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Sys.Logging;

namespace WelreLio.Actions.Applications
{
    [BrainActionInfo("Attachment.TemplateInfo")]
    public class TemplateInfo : BrainAction
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decode("\u00C4\u00B4\u00EB\u00EC\u00E1%\u0013\u00F3\u00F1\u0011\u00D1\u008C", "ÃÀëtáâ%\u0010óñ\u0011Ñ`\u008C"));

        public override bool IsEnabled(BrainActionContext context)
        {
            return DesktopApp.SupportsTemplates;
        }

        protected override void Execute(BrainActionContext context)
        {
            string text = Localizer.GetText(Decode("\u000B%#*\n\u0002]#äû", "¥®®Fés>¹â"), 0, false);
            string text2 = Localizer.GetText(Decode("ÆþæíÏÉ\u0080ûÓ", ""), 0, false);
            // The returned choice is compared with text, so only the first option acts; the second
            // option, or any other result, does nothing.
            if (DesktopApp.Dialogs.AskChoice(Localizer.GetText(Decode("", "îÀD]\u0089"), 0, false), Localizer.GetText(Decode("", "·ÁØþÊ\u008Eë$\u0081\r"), 0, false), new string[] { text, text2 }) == text)
            {
                string text3 = DesktopApp.Paths.GetTemplatesFolder();
                // CreateDirectory also succeeds when the folder already exists, so opening the
                // folder works the first time as well as later.
                System.IO.Directory.CreateDirectory(text3);
                FileLauncher.OpenFolder(text3);
            }
        }

        /// <summary>
        /// XORs each character of text with a mask taken from the sum of the key's first four
        /// characters plus seven times its position.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
