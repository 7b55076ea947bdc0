/*
 * Notes-theme command tagged "NotesTheme.Paste". It is enabled only when NotesTheme exists and a
 * query on it returns non-null, and it executes one NotesTheme call.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("NotesTheme.Paste")]
public class PasteNotesThemeCommand : NotesThemeCommand
{
    /// <summary>
    /// The context is ignored. ?. turns a missing theme into null, which makes the command
    /// unavailable.
    /// </summary>
    public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
    {
        return NotesTheme?.___xx___x_x_x___xx_x____() != null;
    }

    public override void ExecuteThemeCommand()
    {
        NotesTheme._xx___x_x_x_xx_xxx_____();
    }
}
