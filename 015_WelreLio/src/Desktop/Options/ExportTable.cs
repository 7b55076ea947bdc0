/*
 * Exports the current table styles to a file that the user picks in a save dialog. The dialog
 * opens at the desktop with one filter on TableThemeCommand.FilePattern. Its suggested name joins
 * decoded text, the local time in a decoded format and TableThemeCommand.FileExtension. Only a
 * confirmed dialog leads to TableStyles.Export and a write. An IO failure is logged through the
 * shared TableThemeCommand logger, and no message is shown.
 */
using System;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Options
{
    [CommandName("TableTheme.Export")]
    public class ExportTable : TableThemeCommand
    {
        public override void ExecuteAction()
        {

            var dialog = new SaveFileDialog(Localization.GetText(Decode("ÃçôðÌÍ\u009FìÞ¤¡±\u008F\u008A\u008C\u009D\u0092ÐCudtP]dV\\))\0.\u0018\u0004\n0\u0014èî", ""), 0, false))
            {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters =
                {
                    new FileDialogFilter(Localization.GetText(Decode("åÁÎÚÒ£å\u0086¸\u0082\u008B\u008B¡\u0094afw7tFLYY\u0010>(4: \u0004\u0018\u001EÆìãôìÌÜÇÓ®¦", "\u009AÇuÉiJ¸9"), 0, false), TableThemeCommand.FilePattern)
                }
            };
            // Index 0 is the single filter added in the initializer, so it is always present.
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            dialog.InitialFileName = Decode("ÌÒÔØÞï", "\u0007]sÇ\u001C¸wÒ1ñ") + DateTime.Now.ToString(Decode("¼µª£Ì¥¢Û\u0099a", "YO°lÍìc")) + Decode("Ö", "3\u008D\n.xÑ¢³0)&w") + TableThemeCommand.FileExtension;
            if (dialog.Run())
            {
                var fileName = dialog.FileName;

                // Export runs outside the try block, so only the file write is guarded.
                string text = TableStyles.Export();
                try
                {
                    System.IO.File.WriteAllText(fileName, text);
                }
                catch (Exception ex)
                {
                    // The exception text is appended to the prefix before formatting, and an empty
                    // argument array is passed.
                    TableThemeCommand.Log.Error(LogFormat.Format(Decode("", "®b\u0018\u00AD\u0013'[Q<ÂSN") + ex + "", Array.Empty<object>()));
                    return;
                }

            }
        }
        /// <summary>
        /// XORs each character with (seed + 7 × i) mod 255, where seed is the sum of the first four
        /// key characters. A key shorter than four characters leaves the text as it is.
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
