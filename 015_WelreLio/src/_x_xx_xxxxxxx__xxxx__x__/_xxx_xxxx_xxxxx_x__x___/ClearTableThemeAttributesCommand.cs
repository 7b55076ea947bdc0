/*
 * Tagged "TableTheme.ClearAttributes", the command makes one call on the table styles controller
 * returned by the base CurrentTableTheme.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("TableTheme.ClearAttributes")]
    public class ClearTableThemeAttributesCommand : TableThemeCommand
    {
        public override void ExecuteCommand()
        {
            CurrentTableTheme._x__xxx____x____xx_xx__x();
        }
    }
}
