/*
 * Command that runs a DataIntegrityChecker against either the active brain view or the loaded
 * brain, passing the main window to Run.
 */
namespace WelreLio.Desktop.Commands {
    [CommandId("Application.VerifyDataIntegrity")]
    public class VerifyDataIntegrityCommand : BrainCommand {
        /// <summary>
        /// An open brain view enables the command outright; without one, it needs a loaded,
        /// writable, local brain, which OnExecute then checks.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            if (App.ActiveBrainView != null) {
                return true;
            }
            return IsBrainLoaded && !Brain.IsReadOnly && IsLocal;
        }
        protected override void OnExecute(CommandContext context) {
            WelreLio.Desktop.Integrity.DataIntegrityChecker checker;
            if (App.ActiveBrainView != null) {
                checker = new WelreLio.Desktop.Integrity.DataIntegrityChecker(App.ActiveBrainView);
            }
            else {
                checker = new WelreLio.Desktop.Integrity.DataIntegrityChecker(Brain);
            }
            checker.Run(App.MainWindow);
        }
    }
}
