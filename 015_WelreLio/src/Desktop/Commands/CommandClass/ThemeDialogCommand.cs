/*
 * Opens the theme dialog in Theme mode for the open brain, offered only when that brain has a
 * custom theme.
 */
using WelreLio.Model;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Brain.Theme")]
    public class ThemeDialogCommand : NavigationGenericCommand
    {
        /// <summary>
        /// Holds the most recent dialog, and each execution replaces it with a new instance.
        /// </summary>
        private ThemeDialog dlgTheme;

        public override bool MatchesArguments(CommandArgumentZoneArray sourceArguments)
        {
            return IsBrainOpen && ((Brain)CurrentBrain).HasCustomTheme();
        }

        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            dlgTheme = new ThemeDialog(CurrentBrain, ThemeDialog.Mode.Theme, null);
            dlgTheme.Run(ParentWindow);
        }
    }
}
