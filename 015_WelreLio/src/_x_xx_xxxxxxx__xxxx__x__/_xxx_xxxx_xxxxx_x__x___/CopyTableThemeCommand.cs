/*
 * Tagged "TableTheme.Copy", the command copies the theme held by the controller that
 * CurrentTableTheme returns.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("TableTheme.Copy")]
    public class CopyTableThemeCommand : TableThemeCommand
    {
        public override void ExecuteCommand()
        {
            CurrentTableTheme.CopyTheme();
        }
    }
}
