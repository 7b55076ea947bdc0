/*
 * Runs a data-integrity check scoped to the active paper when one exists and to the main window
 * otherwise, and reports against the active window.
 */
using WelreLio.VB.Commands.CommandContext;
using WelreLio.VB.Diagnostics;

namespace WelreLio.VB.Commands;

[Command("Application.VerifyDataIntegrity")]
public class Command_ApplicationVerifyDataIntegrity: ApplicationBoundCommand
{
    public override bool CanExecute(ICommandContext context)
    {
        if (ActiveContext.Paper != null)
        {
            return true;
        }
        // Without a paper, the check needs a visible, non-modal main window.
        return WindowsVisible && !MainWindow.IsModal && HasMainWindow;
    }

    protected override void Execute(ICommandContext context)
    {
        DataIntegrityChecker checker;
        if (ActiveContext.Paper != null)
        {
            checker = new DataIntegrityChecker(ActiveContext.Paper);
        }
        else
        {
            checker = new DataIntegrityChecker(MainWindow);
        }
        checker.Verify(ActiveContext.Window);
    }
}
