/*
 * Defines the TableTheme.ClearAttributes command, which clears all attributes from the table
 * styles when run.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("TableTheme.ClearAttributes")]
    public class ClearTableAttributes : TableThemeCommand
    {
        public override void ExecuteAction() {
            TableStyles.ClearAttributes();
        }
    }
}
