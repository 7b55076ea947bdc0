/*
 * Saves the current table theme to a file the user picks. It opens a save dialog on the desktop
 * folder, filtered by TableThemeCommand.FileFilterPattern, and suggests a name stamped with the
 * current time. On confirmation it writes the string from a TableTheme call. Write errors are
 * caught and logged without telling the user, so the command never throws from the write.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("TableTheme.Export")]
public class ExportTableThemeCommand : TableThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        var saveFileDialog = new SaveFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("\u000C&71\u000B\u000C\\-áåâðÈËÏÜÝ\u0091\u0083µ¤´\u0090\u009D¤\u0096\u009CjhGo[EUqW))", ""), 0, false))
        {
            CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
        };
        saveFileDialog.Filters.Add(new FileDialogFilter(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("çÃÐÔÐ¡ã\u0080º\u0080\u0085\u0095£\u0096c`q5vHR[[\u00168*6\u0004.\u0006\u001A\u0018ÀîáúÒÎÞÁÕ¬¤", "#_I×W\u008B¬ü"), 0, false), new[] { TableThemeCommand.FileFilterPattern }));
        // The single filter just added is made active so the dialog starts out showing only
        // matching files.
        saveFileDialog.ActiveFilter = saveFileDialog.Filters[0];
        saveFileDialog.Multiselect = false;
        // The default name joins a Decode prefix, DateTime.Now formatted by a Decode pattern, a
        // Decode separator and FileExtension.
        saveFileDialog.InitialFileName = Decode("p^HTZk", "") + DateTime.Now.ToString(Decode("?4-\"O$=Z\u001Aá", "àèÙ¢\u009B-þ")) + Decode("½", "³º]Çf\u0086¨\u0090N¼") + TableThemeCommand.FileExtension;
        // A cancelled dialog makes Run return false and skips the export.
        if (saveFileDialog.Run())
        {
            var fileName = saveFileDialog.FileName;
            // The serialized theme is fetched only once a path has been chosen.
            var value = TableTheme._xx___x_______xxx_xxxx_();
            try
            {
                // An existing file at the path is fully overwritten.
                System.IO.File.WriteAllText(fileName, value);
            }
            catch (Exception ex)
            {
                // The exception's ToString output is appended to the log text. Nothing is shown to
                // the user.
                TableThemeCommand.Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ÐõÔÄË\u0096Ó«¿ò®\u0092\u008E\u009A\u0090ÜPjpuEsFPQ&\u000E893\t\nZ8÷ûâòðÑøÛß¬\u00adï¢²Ä\u008F\u009B\u008Aj(ne=nx}wzM", "") + $"{ex}"));
            }
        }
    }

    /// <summary>
    /// s is the first four key characters summed and cast to char. Character i is XORed with (s +
    /// 7*i) % 255; for s = 300, i = 2 gives 314 % 255 = 59.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }
}
