/*
 * Exports the current table theme to a file the user picks in a save dialog. The dialog starts on
 * the desktop with a single filter from TableThemeCommand.ThemeFilePattern. The suggested name
 * joins a decoded prefix, the formatted local time, a decoded separator and
 * TableThemeCommand.ThemeFileExtension. The theme text is requested from CurrentTableTheme, which
 * is Workspace.Tables, only after the dialog is confirmed. A write error goes to
 * TableThemeCommand.Log and is not rethrown.
 */
using System;
using System.IO;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("TableTheme.Export")]
    public class ExportTableThemeCommand : TableThemeCommand
    {
        public override void ExecuteCommand()
        {
            // The title is localized through a static GetText call with a decoded key.
            Xwt.SaveFileDialog saveDialog = new Xwt.SaveFileDialog(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("9íêþöÇ\u0089úÔÞ¯¯\u0085°º\u008B\u0088Ú¾{z~jkrLVW'\u001A$.2\0*\u001A\u0016ä", "R^ñÚ>:\u0081BþC3"), 0, false));
            saveDialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The filter uses the platform-dependent pattern: on GTK it is the bare extension, and
            // elsewhere the extension has a prefix.
            saveDialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("dNOYS$d\u00059=\n\u0008 \u0013çäõ¹ÊÄÎßß\u0092¼¶º¸¢\u0082\u009E\u009CEm|uoM[FP/)", "Ò«µëg1Ö \u0089"), 0, false), new[] { TableThemeCommand.ThemeFilePattern }));
            // The filter just added is the only entry, so index 0 makes it the active one.
            saveDialog.ActiveFilter = saveDialog.Filters[0];
            saveDialog.Multiselect = false;

            // The time is read once while the dialog is prepared, so the proposed name keeps that
            // moment even if the dialog stays open.
            saveDialog.InitialFileName = DecodeString("\u0091½©»»È", "l'p¾fX¦") + DateTime.Now.ToString(DecodeString("\\UJCl\u0005\u0002{9\0", "")) + DecodeString("\u009F", "G\u009A\u0083Lýôf3IbúÝ") + TableThemeCommand.ThemeFileExtension;

            // When the dialog is cancelled, nothing below runs and no file is created.
            if (saveDialog.Run())
            {
                string fileName = saveDialog.FileName;
                // The theme text is built only after a file name exists, so cancelling never
                // serializes the theme.
                string content = CurrentTableTheme._x_xx___x____x___xxx__xx();
                try
                {
                    // Any existing file at the chosen path is overwritten.
                    File.WriteAllText(fileName, content);
                }
                catch (Exception ex)
                {
                    // The exception is formatted into one log line after a decoded message. The
                    // user sees no error dialog for a failed export.
                    TableThemeCommand.Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("ª\u009F\u0082\u0092b-ztV\tGEW1)s\u000E\0\n\u0003\u0013)ìîÿüäÎÏÙÓ¤ä\u0092\u00AD\u00AD\u0094\u0088\u009A\u008FWbtuz\u0006Y[\u001B& #<~\u0004\u001FS0ÒÇÁ¬\u0097", "·P\u0092O\u00AD,") + $"{ex}"));
                }
            }
        }

        /// <summary>
        /// The decoding matches the other commands: a seed from four key chars, and an XOR mask of
        /// (seed + 7i) % 255 per index.
        /// </summary>
        private static string DecodeString(string cipherText, string key)
        {
            char value = (char) (key[0] + key[1] +
                                 key[2] + key[3]);
            char[] cipherChars = cipherText.ToCharArray();
            for (int index = 0; index < cipherChars.Length; index++)
            {
                cipherChars[index] = (char) (cipherChars[index] ^ ((value + index * 7) % 255));
            }

            return new string(cipherChars);
        }
    }
}
