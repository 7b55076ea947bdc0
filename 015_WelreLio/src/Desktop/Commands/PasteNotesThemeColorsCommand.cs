/*
 * Notes-theme command tagged "NotesTheme.PasteColors". It is available only when the theme exists
 * and a query on it returns non-null, and executing it makes one call on NotesTheme.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("NotesTheme.PasteColors")]
public class PasteNotesThemeColorsCommand : NotesThemeCommand
{
    /// <summary>
    /// Replaces the base check: the context is not consulted, and a null NotesTheme short-circuits
    /// to false.
    /// </summary>
    public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
    {
        return NotesTheme?.___xx___x_x_x___xx_x____() != null;
    }

    public override void ExecuteThemeCommand()
    {
        NotesTheme.__xx___x_xx_xx_xx_xxxx__();
    }
}
