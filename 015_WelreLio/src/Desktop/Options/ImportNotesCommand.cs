/*
 * Imports a notes theme from a file that the user picks in an open dialog filtered to the notes
 * theme pattern and starting at the desktop. The whole file is read as text. A read failure shows
 * an error message that includes the file name, logs the file name with the exception, and ends
 * the command. Text that was read is handed to the active notes controller's ImportTheme.
 */
using System;
using WelreLio.Commands;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Options
{
    [CommandName("NotesTheme.Import")]
    public class ImportNotesCommand : NotesThemeCommand
    {
        public override void ExecuteNotesAction()
        {
            var dialog = new OpenFileDialog(Localization.GetText(Decode("wS $ 1s*\u0004\u0006\u001CóÓæðñÆ\u0084øÕÏ©¿\u00A0\u0095\u008D\u009D\u0095\u0084\u00ADrtx~d@\\R", "m¹BÉëi\u009A\u001A^"), 0, false))
            {
                CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filters =
                {
                    new FileDialogFilter(Localization.GetText(Decode("DnoysD\u0004\u007FWK#>\03\u0007\u0004\u0015Y0êøöéòÜÖÚØ\u0082¢¾¼¤\u0082\u009D\u0096\u008Em{fpOI", "îÔÜ_×äÓD"), 0, false), new[] { NotesThemeFilePattern })
                }
            };
            // Selects the single filter added above, so index 0 always exists.
            dialog.ActiveFilter = dialog.Filters[0];
            dialog.Multiselect = false;
            if (dialog.Run())
            {
                var fileName = dialog.FileName;
                // Starts as null so that the import below runs only when the read succeeded.
                string content = null;

                try
                {
                    content = System.IO.File.ReadAllText(fileName);
                }
                catch (Exception ex)
                {
                    // The second text takes one argument, the chosen file name. The first text
                    // takes none.
                    Messages.ShowError(
                        Localization.GetText(Decode("", "-É÷>N"), 0, false),
                        Localization.GetText(Decode("\"\u0004\u0015\u0017íî¾ÙñÑÉÀî©\u00AD¢³ó\u00AD\u0086\u0082\u0096s|_drFGWT", ""), 1, new[] { fileName })
                    );
                    Logger.Error(LogFormat.Format(Decode("", "ÜÍGá\u001D£´") + fileName + Decode("#+tkOJ\u000EQU0!q/7\u0003\u0003T\u000Fððùùù\u0085ØÜ\u009A¨¥¿¹¯\u0090Ë\u009C\u0096um|6nPR^\\`!'99Y`", "") + "" + ex, Array.Empty<object>()));
                    return;
                }

                if (content != null)
                {
                    // Workspace.ActiveNotes is the same object that the inherited Notes property
                    // returns. Any parse error inside ImportTheme is not caught here.
                    Workspace.ActiveNotes.ImportTheme(content);
                }
            }
        }
        /// <summary>
        /// XORs each character with (seed + 7 × i) mod 255, with seed as the sum of the first four
        /// key characters. A key shorter than four characters returns the text as given.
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
