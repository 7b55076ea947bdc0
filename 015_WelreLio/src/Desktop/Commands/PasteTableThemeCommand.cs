/*
 * Table-theme command tagged "TableTheme.Paste". It is available only when TableTheme exists and a
 * query on it returns non-null, and executing it makes one call on TableTheme.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("TableTheme.Paste")]
public class PasteTableThemeCommand : TableThemeCommand
{
    public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
    {
        // Overrides the base check without looking at the context. A null TableTheme yields false
        // through ?.
        return TableTheme?.__x__x_xx_______x_x___xx() != null;
    }

    public override void ExecuteThemeCommand()
    {
        TableTheme._x__xxx__xxx___xx_x__x__();
    }
}
