/*
 * Asks for a name in a dialog, then creates a brain in the brains folder and opens it. It then
 * picks a random startup tip and may show it. Creation is refused while note generation runs or
 * awaits confirmation.
 */
using System;
using WelreLio.Engine;

namespace WelreLio.Desktop.Commands {
    [CommandId("Brain.CreateBrain")]
    public class CommandCreateNewBrain : CommandBase {
        private NewBrainDialog _newBrainDialog;

        public override bool CanExecute(ICommandData data) {
            if (NoteGeneration.IsNoteGenerationInProgress ||
            NoteGeneration.IsNoteGenerationPendingConfirmation) {
                return false;
            }

            return Globals.CanCreateBrain;
        }

        protected override void Execute(ICommandData data) {
            string brainName = null;

            // The callback fills brainName. If it never fires or gives a blank name, nothing is
            // created.
            _newBrainDialog = new NewBrainDialog((name) => brainName = name);

            // brainName is read right after Run returns, so the name must be delivered through the
            // callback during Run.
            _newBrainDialog.Run(CommandBase.MainWindow);

            if (!string.IsNullOrWhiteSpace(brainName)) {
                Brain brain = Globals.BrainManager.CreateBrain(Globals.BrainsFolder, brainName);

                // CreateBrain can return null. Then no window opens, but the tip step below still
                // runs.
                if (brain != null) {
                    // Opening prefers the external opener, then the main window, then a new brain
                    // window.
                    if (Workspace.ExternalOpener != null) {
                        Workspace.ExternalOpener.Open.Invoke(brain);
                    } else if (CommandBase.MainWindow != null) {
                        CommandBase.MainWindow.OpenBrain(brain, true);
                    } else {
                        Workspace.OpenBrainWindow(brain, null, null);
                    }
                }

                StartupTip[] tips =
                    StartupTip.GetAll(null);

                if (tips.Length > 0) {
                    StartupTip tip =
                        tips[new Random().Next(tips.Length)];
                    // The tip counts as shown even when only one tip exists and no window appears.
                    tip.MarkShown();

                    // A single tip is marked but not displayed. The tip window opens only when two
                    // or more tips exist.
                    if (tips.Length > 1) {
                        Globals.StartupTipWindow =
                            new StartupTipWindow(CommandBase.Dispatcher,
                                StartupTipWindow.DisplayMode.Startup,
                                tip);

                        Globals.StartupTipWindow.Present(CommandBase.MainWindow);

                        Globals.StartupTipWindow.Start();
                    }
                }
            }
        }
    }
}
