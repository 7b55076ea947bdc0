/*
 * Tagged "TableTheme.Paste", the command pastes a copied theme into the current table styles
 * controller.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("TableTheme.Paste")]
    public class PasteTableThemeCommand : TableThemeCommand
    {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            // The base check is replaced here. The command is enabled only when the controller
            // exists and holds a copied theme, and a null controller gives false instead of
            // throwing.
            return null != CurrentTableTheme?.GetCopiedTheme();
        }

        public override void ExecuteCommand()
        {
            CurrentTableTheme.PasteTheme();
        }
    }
}
