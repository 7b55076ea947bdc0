/*
 * Team-only command that asks the user to pick between two localized template choices. Only when
 * the first choice is picked does it ensure the templates folder exists and open it in the shell.
 * Its DecodeString XORs each character with a value built from the sum of the first four key
 * characters plus seven times the index, mod 255.
 */
using System.IO;
using WelreLio.Dialogs;
using WelreLio.Utilities;
using WelreLioCore.Utilities;
using WelreLio.Interfaces;

namespace WelreLio.Commands.Pdf;

[Command("Attachment.TemplateInfo")]
public class PdfTemplateInfoCommand : BrainCommand
{
    public override bool DoExecute(CommandArgs args)
    {
        // Enabled only when TheWorld reports the user as a team member.
        return TheWorld.UserIsWelreLioTeam;
    }

    private static string DecodeString(string value, string key) 
    {
        char xor = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (var j = 0; j < chars.Length; j++)
        {
            chars[j] = (char) (chars[j] ^ (int) ((xor + j * 7) % 255));
        }

        return new string(chars);
    }

    protected override void DoExecuteCommand(CommandArgs args)
    {
        string templateDB = WelreLio.Core.Locale.Text(DecodeString("±\u008Fv}\u007Fy0|I@", "H\u001BT<}d"), 0, false);
        string templateMD = WelreLio.Core.Locale.Text(DecodeString(".\u0006\u000Eõçá¸ÓË", ""), 0, false);

        // Ask returns the label of the button pressed, so comparing it to templateDB tells which
        // of the two choices was taken.
        bool alreadyExists = (TheWorld.MessageBox.Ask(WelreLio.Core.Locale.Text(DecodeString("ñÖ®³«»¨µ\u0083\u0094\u008F.Fjq2wO\\HS'91($\u0006\u001C\u0013\u001B÷ÅýüÎüÆÂÑ¡", "&\u0098þôK\u0016±c"), 0, false), WelreLio.Core.Locale.Text(DecodeString("", "®\u00A0ÌM\u0083¼"), 0, false), new string[] {templateDB, templateMD}) == templateDB);

        if (alreadyExists)
        {
            string templatesFolderPath = TheWorld.Paths.GetTemplatesFolderPath();
            
            // CreateDirectory does nothing if the folder already exists, so opening it right after
            // is safe on both first and later runs.
            Directory.CreateDirectory(templatesFolderPath);

            Shell.OpenFolder(templatesFolderPath);
        }
    }

    private static readonly WelreLio.Utilities.Logging.ILogger Logger = WelreLio.Utilities.Logging.LoggerFactory.CreateLogger(DecodeString("", ""));
}
