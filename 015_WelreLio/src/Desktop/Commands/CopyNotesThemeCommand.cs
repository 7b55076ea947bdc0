/*
 * Notes-theme command tagged "NotesTheme.Copy". Executing it makes one call on the current
 * NotesTheme.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("NotesTheme.Copy")]
public class CopyNotesThemeCommand : NotesThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        NotesTheme.__xx_____x___x_xx_xxxx_();
    }
}
