/*
 * Saves the current notes theme to a file the user picks. A save dialog opens on the desktop
 * folder with a single filter built from NotesThemeCommand.FileFilterPattern and a suggested name
 * that includes the current time. Once confirmed, the string NotesTheme returns is written to the
 * chosen path. A failed write is only logged; the user sees no message.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("NotesTheme.Export")]
public class ExportNotesThemeCommand : NotesThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        var saveFileDialog = new SaveFileDialog(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("ÿ«¨¼¸¹Ë¢\u009C\u008EgzD\u007F{HI\u001D\u007F98 $)*\u0004\u0006\u001CóÔúìðÆìØÔÚ", "¾Jv<\u0082\u0089Ú\u0081.OBÑyãï>w"), 0, false))
        {
            CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
        };
        saveFileDialog.Filters.Add(new FileDialogFilter(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "\u0014~\u00068¥"), 0, false), new[] { NotesThemeCommand.FileFilterPattern }));
        // Filters[0] is the one filter added just above, so it becomes the active one.
        saveFileDialog.ActiveFilter = saveFileDialog.Filters[0];
        saveFileDialog.Multiselect = false;
        // The suggested name is a Decode prefix, then DateTime.Now in a Decode format, a Decode
        // separator and FileExtension, so exports made at different times get different default
        // names.
        saveFileDialog.InitialFileName = Decode("öØÊÖ¤å", "\u008A«&I\u0004") + DateTime.Now.ToString(Decode("", ".,\u009C½îZn$(\r")) + Decode("¨", "è\u0090|\u0090leÓ") + NotesThemeCommand.FileExtension;
        // Run returns false when the dialog is cancelled, and then nothing is read or written.
        if (saveFileDialog.Run())
        {
            var fileName = saveFileDialog.FileName;
            // The theme text is produced only after the user has confirmed a path.
            var value = NotesTheme.___x_x___xx_xx________();
            try
            {
                // WriteAllText creates the file or replaces its whole contents.
                System.IO.File.WriteAllText(fileName, value);
            }
            catch (Exception ex)
            {
                // The full exception text is appended to the log message. The exception is not
                // rethrown.
                NotesThemeCommand.Logger.__xxx_x_xx__xxxxxx_(WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "¿Äz»7_") + $"{ex}"));
            }
        }
    }

    /// <summary>
    /// Key's first four characters are summed as the base s. Each character is XORed with (s + 7*i)
    /// % 255, so the mask stays in 0..254. Applying it twice with the same key restores the text.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }
}
