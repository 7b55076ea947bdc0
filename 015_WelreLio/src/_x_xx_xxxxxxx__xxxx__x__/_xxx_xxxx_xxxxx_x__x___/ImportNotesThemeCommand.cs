/*
 * Lets the user choose a notes theme file in an open dialog, reads it as text and hands it to
 * Notes.ImportTheme. The dialog starts on the desktop with one filter from the base class's notes
 * pattern. If reading fails, the code shows a localized error naming the file and logs the path
 * and exception. The text stays null in that case, so no import happens. Errors raised inside
 * ImportTheme are not caught here.
 */
using System;
using System.IO;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [WelreLio.CommandName("NotesTheme.Import")]
    public class ImportNotesThemeCommand : WelreLio.Desktop.Options.NotesThemeCommand
    {
        public override void ExecuteNotesAction()
        {
            // The title and filter label are localized texts looked up by decoded keys.
            Xwt.OpenFileDialog openDialog = new Xwt.OpenFileDialog(Localization.GetText(DecodeString("", ":v\u0089\u009FÝ04ÂD\u0012«CT$È"), 0, false));
            openDialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openDialog.Filters.Add(new Xwt.FileDialogFilter(Localization.GetText(DecodeString("", "\n¬åÃ \u0017b"), 0, false), new[] { NotesThemeFilePattern }));
            openDialog.ActiveFilter = openDialog.Filters[0];
            openDialog.Multiselect = false;

            // A cancelled dialog skips both reading and importing.
            if (openDialog.Run())
            {
                string fileName =openDialog.FileName;
                // Null marks a failed read, and the check below depends on it staying null when
                // ReadAllText throws.
                string ns = null;
                try
                {
                    // The whole file is read in one call. An empty file gives an empty string,
                    // which passes the null check and is still imported.
                    ns = File.ReadAllText(fileName);
                }
                catch (Exception ex)
                {
                    // The message body is localized with one argument, the chosen path, so the
                    // user sees which file failed.
                    Messages.ShowError(Localization.GetText(DecodeString("", "ÚÅ¿|ÇåíÝ\u0016I\u0013NÓ"), 0, false), Localization.GetText(DecodeString("", "Ä54,ÝÜ\t\u0001"), 1, new[] { fileName }));
                    // The log line places the path between a decoded lead and a decoded tail, then
                    // appends the exception text.
                    Logger.Error(WelreLio.Sys.Logging.LogFormat.Format(DecodeString("", "vtthI´\u0007»íW") + fileName + DecodeString("\u0098æ«¦´\u008FÉ\u0094\u009E\u008Dm-csGG\u0010CL<%==A\u001C\0V\u0014éûýëÔ\u0087ÀÚÈ¦¹ñ««\u009F\u0081\u0091Ûec}}%,", "") + $"{ex}"));
                }

                if (null != ns)
                {
                    // This runs only after a successful read.
                    Notes.ImportTheme(ns);
                }
            }
        }

        /// <summary>
        /// This uses the same XOR routine as the other commands, with a mask of (seed + 7i) % 255
        /// and a seed summed from four key chars.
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
