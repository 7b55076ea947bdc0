/*
 * Creates a new, empty brain from a name the user types and then opens it. Execute runs the name
 * dialog, whose callback stores the name in a captured local. A non-blank name is passed to the
 * brain manager, and the result is opened in the shell, the active window or a new window, in that
 * order of preference. A random tip is then marked as seen, and it is shown in a popup only when
 * more than one tip exists.
 */
using Xwt;

using WelreLio.Brains;

namespace WelreLio.Desktop.Commands
{
    [Export("Brain.CreateBrain")]
    public class CreateBrain : BaseWelreLioCommand
    {
        private NewBrainDialog newBrainDialog;

        /// <summary>
        /// Disabled while note generation is running or awaiting confirmation; otherwise enabled
        /// once services are ready.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (NoteGenerationStatus.IsNoteGenerationInProgress || NoteGenerationStatus.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            return Services.IsReady;
        }

        protected override void Execute(CommandContext context)
        {
            string text = null;
            // The callback only captures the entered name; it stays null if the dialog never
            // invokes it.
            newBrainDialog = new NewBrainDialog((string name) =>
            {
                text = name;
            });
            newBrainDialog.Run(ActiveWindow);
            // A blank, whitespace-only or cancelled entry creates nothing and shows no tip.
            if (!string.IsNullOrWhiteSpace(text))
            {
                BrainEntry brain = Services.BrainManager.CreateBrain(Services.Account, text);
                if (brain != null)
                {
                    // A failed creation (null brain) skips opening but still falls through to the
                    // tip logic below.
                    if (BrainApp.Shell != null)
                    {
                        BrainApp.Shell.OpenBrain(brain);
                    }
                    else if (ActiveWindow != null)
                    {
                        ActiveWindow.OpenBrain(brain, true);
                    }
                    else
                    {
                        BrainApp.OpenBrainWindow(brain, null, null);
                    }
                }
                Tip[] array = Tip.GetTips(null);
                if (array.Length != 0)
                {
                    // Picks one tip uniformly at random, for example index 2 of 5, and marks it as
                    // seen before deciding whether to show it.
                    Tip tip;
                    (tip = array[new System.Random().Next(array.Length)]).MarkAsSeen();
                    // With exactly one tip, that tip is marked as seen but no popup appears.
                    if (array.Length > 1)
                    {
                        Services.ActiveTipPopup = new TipPopup(ActiveView, TipPopup.Trigger.BrainCreated, tip);
                        Services.ActiveTipPopup.SetOwner(ActiveWindow);
                        Services.ActiveTipPopup.Show();
                    }
                }
            }
        }

        public CreateBrain()
        {
        }
    }
}
