/*
 * Table-theme command tagged with the "TableTheme.ClearAttributes" key. Executing it makes one
 * call on the current TableTheme.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

[__xx__x_xx__xx_xxxx_xxx_("TableTheme.ClearAttributes")]
public class ClearTableThemeAttributesCommand : TableThemeCommand
{
    public override void ExecuteThemeCommand()
    {
        TableTheme.__xxxx_x____xx_xx_xx_xx();
    }
}
