/*
 * Exports the active notes theme to a file that the user picks in a save dialog. The dialog opens
 * at the desktop with a single filter on the notes theme pattern. Its suggested file name joins
 * decoded text, the current local time formatted with a decoded pattern, more decoded text and the
 * notes theme extension. The theme is serialized and written only after the user confirms. A write
 * failure is logged and the method returns without telling the user.
 */
using System;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Options
{
    [CommandName("NotesTheme.Export")]
    public class ExportNotesCommand : NotesThemeCommand
    {
        public override void ExecuteNotesAction()
        {
            var dialog = new SaveFileDialog(Localization.GetText(Decode("", ""), 0, false))
            {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters =
                {
                    new FileDialogFilter(Localization.GetText(Decode("", ""), 0, false), new[] { NotesThemeFilePattern })
                }
            };
            // The only filter is added in the initializer above, so index 0 always exists.
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            dialog.InitialFileName = Decode("ì²´¸¾Ï", "Ô÷÷útÄi±~ï\u0092§") + DateTime.Now.ToString(Decode("³¨¡¦Ë\u00A0¹Ögn", "¨EhtvÜ")) + Decode("\u00AD", "~K\u0001¸#\u0003") + NotesThemeExtension;
            // Run returns false when the dialog is cancelled, and then nothing is exported.
            if (dialog.Run())
            {
                var fileName = dialog.FileName;
                // ExportTheme is called outside the try block, so an exception it throws is not
                // caught or logged here.
                string theme = Notes.ExportTheme();
                try
                {
                    System.IO.File.WriteAllText(fileName, theme);
                }
                catch (Exception ex)
                {
                    Logger.Error(LogFormat.Format(Decode("", "0z6Íþ/\u001Am\të\u0090A").ToString()+ ex, Array.Empty<object>()));
                    return;
                }

            }
        }
        /// <summary>
        /// Works like the other Decode helpers, but a key shorter than four characters returns the
        /// text unchanged instead of throwing.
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
