/*
 * Table-theme command tagged "TableTheme.Copy". Executing it makes one call on the current
 * TableTheme.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("TableTheme.Copy")]
public class CopyTableThemeCommand : TableThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        TableTheme.__x_x_xx_xxxx__xx__xxxxx();
    }
}
