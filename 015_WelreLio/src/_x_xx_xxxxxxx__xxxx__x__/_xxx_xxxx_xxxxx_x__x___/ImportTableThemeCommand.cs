/*
 * Reads a table theme file chosen in an open dialog and passes its text to a static member for
 * import. The dialog opens on the desktop with one filter from TableThemeCommand.ThemeFilePattern.
 * A read error is shown through the inherited dialogService and logged through
 * TableThemeCommand.Log. The text then stays null, so the import call is skipped. Errors raised
 * during the import itself are not caught here.
 */
using System;
using System.IO;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("TableTheme.Import")]
    public class ImportTableThemeCommand : TableThemeCommand
    {
        public override void ExecuteCommand()
        {
            // The dialog title comes from the static GetText call with a decoded key.
            Xwt.OpenFileDialog openDialog = new Xwt.OpenFileDialog(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "\u009F\u009EØü"), 0, false));
            openDialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // The filter is built from the same pattern the export command uses, so exported files
            // show up here.
            openDialog.Filters.Add(new Xwt.FileDialogFilter(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ÍùöòÊË\u009Dî\u00A0ª£³\u0089\u008C\u008E\u009F\u009C/\\ntqAxF@,\"\u0008<0\u0006.\u0014\u000B\u001CôääïËÆÞ", "äê¬\r"), 0, false), new[] { TableThemeCommand.ThemeFilePattern }));
            openDialog.ActiveFilter = openDialog.Filters[0];
            openDialog.Multiselect = false;

            // Run returns false on cancel, and then nothing is read.
            if (openDialog.Run())
            {
                string fileName =openDialog.FileName;
                // A null value means the read did not succeed, and the check below relies on that.
                string ns = null;
                try
                {
                    // The whole file is read at once. An empty file yields an empty string, which
                    // still reaches the import call.
                    ns = File.ReadAllText(fileName);
                }
                catch (Exception ex)
                {
                    // The title and body are localized, and the body receives the file name as its
                    // single argument.
                    dialogService._x_xx_xxx__x__x_xxxxxxxx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("¬\u0086\u0097\u0091jk=N@JCSi,.?<N.\u0003\u0005\u0013ñþÁêðÄÁÑÖ", "S\u0011È»\t\ndHï\u0001R"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "¶\u001CµPÈ§wpÊ"), 1, new[] { fileName }));
                    // The log entry has a decoded lead, then the path, a decoded tail and the
                    // exception text.
                    TableThemeCommand.Log.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("ÝÊÙßÞá¦\u00A0¢ý\u0096\u008E\u0093\u009D!B\\YS\u0004M@V-g>4(\u000BJV", "=C´ií") + fileName + DecodeString("", "C~ß\u0094¤|Æ0¡Ö\u0001«bc") + $"{ex}"));
                }

                // This skips the import when the read threw, so the failed-read message stays the
                // only feedback.
                if (null != ns)
                {
                    // The text goes to a static member call, not to CurrentTableTheme.
                    _xxxx_x_xxxx____x_xx_x_x._xx____xx_xxx_x_xx_xx_x._x_xxx_xx__xxx_xx_x_(ns);
                }
            }
        }

        /// <summary>
        /// This is the shared decoding routine: a seed from four key chars, then each char is XORed
        /// with (seed + 7i) % 255.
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
