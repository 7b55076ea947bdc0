/*
 * Opens a modal theme dialog scoped to the current brain, offered while a brain is open and its
 * window allows theme changes.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.Theme")]
    public class ThemeCommand : CommandBase
    {
        /// <summary>
        /// Holds the dialog opened most recently; each Execute replaces it with a new instance.
        /// </summary>
        private ThemeDialog themeDialog;

        public override bool IsEnabled(CommandContext context)
        {
            return CommandBase.HasOpenBrain && CommandBase.BrainWindow.CanChangeTheme();
        }

        protected override void Execute(CommandContext context)
        {
            themeDialog = new ThemeDialog(CommandBase.BrainWindow, ThemeDialog.Scope.Brain, null);
            themeDialog.ShowModal(CommandBase.ParentWindow);
        }
    }
}
