/*
 * Imports table styles from a file that the user picks in an open dialog, which starts at the
 * desktop and filters on TableThemeCommand.FilePattern. The file is read whole as text. If reading
 * fails, an error dialog names the file, the file name and exception are logged through the shared
 * TableThemeCommand logger, and the command stops. Otherwise the text goes to
 * Workspace.Tables.ImportStyles.
 */
using System;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Options
{
    [CommandName("TableTheme.Import")]
    public class ImportTable : TableThemeCommand
    {
        public override void ExecuteAction()
        {
            var dialog = new OpenFileDialog(Localization.GetText(Decode("\u0007#040\u0001C \u001AàåõÃöÀÁÖ\u0094\u0088¥¿¹¯\u0090¿\u0093\u009Bmm\\bdHNtP,\"", "òj|i8MK\u0099Jk"), 0, false))
            {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters =
                {
                    new FileDialogFilter(Localization.GetText(Decode("", ""), 0, false), TableThemeCommand.FilePattern)
                }
            };
            // The initializer adds exactly one filter, so index 0 is valid.
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            if (dialog.Run())
            {
                var fileName = dialog.FileName;
                // Remains null unless ReadAllText returns, which gates the import below.
                string content = null;

                try
                {
                    content = System.IO.File.ReadAllText(fileName);
                }
                catch (Exception ex)
                {
                    // The message text gets the file name as its single format argument.
                    Dialogs.ShowError(
                        Localization.GetText(Decode("½hicyz\n\u007FS[,\"\u001A=9\u000E\u000F_1\u0012öâæïòÛßÕÒ\u00A0¡", "*ñÇ\u0016"), 0, false),
                        Localization.GetText(Decode("\u00A0\u0082\u0093\u0095no!B|FGWm(\"#0r*\u0007\u0001\u0017\ròÝæôÀÅÕÚ", "Ã,õþ«c\u0093/D"), 1, new[] { fileName })
                    );
                    TableThemeCommand.Log.Error(LogFormat.Format(Decode("", "v!$\u0098\u008B¯") + fileName + Decode("", "6%\u001C1)»\u0098O") + "" + ex, Array.Empty<object>()));
                    return;
                }

                if (content != null)
                {
                    // Exceptions raised while importing the styles are outside the try block and
                    // are not handled here.
                    Workspace.Tables.ImportStyles(content);
                }
            }
        }
        /// <summary>
        /// XORs each character with (seed + 7 × i) mod 255, where seed is the sum of the first four
        /// key characters. A key with fewer than four characters returns the text unchanged.
        /// </summary>
        private static string Decode(string text, string key)
{
if (key.Length < 4) return text;
char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i]=(char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);

}
    }
}
