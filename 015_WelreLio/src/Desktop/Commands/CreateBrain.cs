/*
 * Lets the user create a brain from a JSON note, open it and sometimes see a tip. The dialog's
 * callback writes the note into a local variable, which is read only after Run returns. If the
 * note is blank nothing else happens; otherwise the brain is built and opened in the first
 * available place, and then a random tip may be shown.
 */
namespace WelreLio.Desktop.Commands;

[Command("Brain.CreateBrain")]
public class CreateBrain : Command
{
    /// <summary>
    /// Holds the most recent dialog; each Execute replaces it.
    /// </summary>
    private CreateBrainDialog createDialog;

    public override bool CanExecute(CommandContext context) =>
        !NoteGeneration.IsNoteGenerationInProgress &&
        !NoteGeneration.IsNoteGenerationPendingConfirmation &&
        App.IsSignedIn;

    protected override void Execute(CommandContext context) {
        var jsonNote = (string)null;
        // If the dialog closes without calling the callback, jsonNote stays null and the blank
        // check below skips all further work.
        createDialog = new CreateBrainDialog(str => jsonNote = str);
        createDialog.Run(Command.MainWindow);
        if (!string.IsNullOrWhiteSpace(jsonNote))
        {
            var brain = App.BrainManager.CreateBrainFromJson(App.Client, jsonNote);
            if (brain != null)
            {
                // The open hook comes first, then the main window, and a separate brain window
                // only when neither exists.
                if (WindowManager.OpenBrainHook != null)
                {
                    WindowManager.OpenBrainHook.Callback.Invoke(brain);
                }
                else if (Command.MainWindow != null)
                {
                    Command.MainWindow.OpenBrain(brain, true);
                }
                else
                {
                    WindowManager.OpenBrainWindow(brain, null, null);
                }
            }
            // Tips run whenever the note was non-blank, even if CreateBrainFromJson returned null.
            var listing = Tip.GetTips(null);
            if (listing.Length > 0)
            {
                // One tip is picked at random and marked shown even if it is the only one, but the
                // window appears only when Length is at least 2; with Length 1, MarkShown runs and
                // no window opens.
                var random = new Random().Next(listing.Length);
                listing[random].MarkShown();
                if (listing.Length > 1)
                {
                    App.TipWindow = new TipWindow(Command.Host, TipWindow.Placement.Center, listing[random]);
                    App.TipWindow.Attach(Command.MainWindow);
                    App.TipWindow.Present();
                }
            }
        }
    }
}
