/*
 * Loads a notes theme from a file the user picks. An open dialog starts on the desktop, filtered
 * by NotesThemeCommand.FileFilterPattern, and allows one file. The file is read whole. If reading
 * fails, the user gets a message naming the file, the error is logged and nothing is applied.
 * Otherwise the text goes to the same static member that NotesTheme returns.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("NotesTheme.Import")]
public class ImportNotesThemeCommand : NotesThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        var openFileDialog = new OpenFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("©\u009D\u009Aoev6QIYQH\u0016!5:;K%\u001E\nîúûØòÐÎÁê´¾¢°\u009A\u008A\u0086\u0094", "\u0003Í»a\u0090^ë"), 0, false))
        {
            CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
        };
        openFileDialog.Filters.Add(new FileDialogFilter(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "9B\u000F\u0084ËÑi'Ã"), 0, false), new[] { NotesThemeCommand.FileFilterPattern }));
        // The only filter is made active so the dialog opens filtered.
        openFileDialog.ActiveFilter = openFileDialog.Filters[0];
        openFileDialog.Multiselect = false;
        // Run returns false on cancel, and then nothing is read.
        if (openFileDialog.Run())
        {
            var fileName = openFileDialog.FileName;
            // null marks "not read". It stays null only when ReadAllText throws.
            string text = null;
            try
            {
                text = System.IO.File.ReadAllText(fileName);
            }
            catch (Exception ex)
            {
                // Shows the user a message whose title and body come from the lookup call. The
                // body call receives fileName as its only argument.
                Messages._x__x_xxx__xx_x_x__xx_(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "à\u0018R×\u0006Ã1Ù×ü¶"), 0, false), WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode(",\u0006\u0017\u0011ëì¼×ÏÓËÆè«¯¼½ñ¯\u0080\u0084\u0094q~AjpDAQV", ""), 1, new[] { fileName }));
                // The log line has a Decode prefix, the file name, a Decode separator and the full
                // exception text.
                NotesThemeCommand.Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("K`cq@\u000B\\V4g<0=\u0007J;+0È\u00ADòéÍÄ\u0090Çß±¤óý", "\u0003.%±\t\u0001Ê\u009D¿B¿ôZ9") + fileName + Decode("", "") + $"{ex}"));
            }

            // Only a failed read is skipped. An empty file yields "" and is still passed on.
            if (text != null)
                __x___xx_x_xx_____xxx._x___x______xx_x_x__xx__.__xx_______x_____xxx_x_x(text);
        }
    }

    /// <summary>
    /// Sums key[0..3] into s and XORs character i with (s + 7*i) % 255. With s = 255, i = 1 gives a
    /// mask of 7. A second pass with the same key undoes the first.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }
}
