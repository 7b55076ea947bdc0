/*
 * Lets the user pick a destination in a save dialog and writes the exported notes theme text
 * there. The dialog opens on the desktop folder and offers one filter, built from the base class's
 * notes theme pattern. It suggests a name made of a decoded prefix, the local time formatted with
 * a decoded pattern, a decoded separator and the notes theme extension. The theme is exported only
 * after Run returns true. A failed write is logged instead of thrown.
 */
using System;
using System.IO;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [WelreLio.CommandName("NotesTheme.Export")]
    public class ExportNotesThemeCommand : WelreLio.Desktop.Options.NotesThemeCommand
    {
        public override void ExecuteNotesAction()
        {
            // The dialog title is a localized text looked up by a decoded key.
            Xwt.SaveFileDialog saveDialog = new Xwt.SaveFileDialog(Localization.GetText(DecodeString("\u0089½º\u008E\u0086\u0097Ù°iyqhvAUZ[k\t+*\u000E\u001A\u001B8\u0012ðîáÊÔÞÂÐúª¦´", "\u0012@\u0014g,%ßvÊoÜmPó"), 0, false));
            // The dialog starts in the desktop folder on every run, because no earlier location is
            // remembered here.
            saveDialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveDialog.Filters.Add(new Xwt.FileDialogFilter(Localization.GetText(DecodeString("µ\u0091akar2mEE]L\u0012%16\u0007G>\u0018\nàÿÀîØÄÊðÔ¨®\u0096¼\u0093\u0084\u009C\u009C\u008Cpb}w", "æ\u009Da\u000CÏ¤\u00984V¿"), 0, false), new[] { NotesThemeFilePattern }));
            // Filters[0] is the only filter added, so it becomes the active one.
            saveDialog.ActiveFilter = saveDialog.Filters[0];
            saveDialog.Multiselect = false;

            // The timestamp is taken when the dialog is set up, not when the file is written, so a
            // dialog left open keeps the older time.
            saveDialog.InitialFileName = DecodeString("UymwG\u0004", "ú!ñ÷¶æ)uCì\u009C") + DateTime.Now.ToString(DecodeString("\"\u001B\u0010\tZ3È¡÷þ", "ºoàPF")) + DecodeString("û", "Z\n\u0098ØæH\u000E¬C±þF«") + NotesThemeExtension;

            // Run returns false when the dialog is cancelled, and then no theme text is produced
            // and no file is touched.
            if (saveDialog.Run())
            {
                string fileName = saveDialog.FileName;
                string content =Notes.ExportTheme();
                try
                {
                    // WriteAllText creates the file or replaces an existing one entirely.
                    File.WriteAllText(fileName, content);
                }
                catch (Exception ex)
                {
                    // A write failure is only logged, with the full exception text appended. No
                    // message is shown to the user, unlike the import commands.
                    Logger.Error(WelreLio.Sys.Logging.LogFormat.Format(DecodeString("\u0089¾\u00AD³\u0082Í\u009A\u0094w*fjvRH\u0014u-=5$\n\r\t\u001E\u001FÅáîúòÃ\u0085ñÌ²µ«»¨·\u0082\u0094\u0095e'zz<GCBS\u001F'>t\u00111&>Mt", "4?H\u000Fú5³") + $"{ex}"));
                }
            }
        }

        /// <summary>
        /// This is the same routine as in the other commands: the seed is summed from four key
        /// chars, then each char is XORed with the mask (seed + 7i) % 255.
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
