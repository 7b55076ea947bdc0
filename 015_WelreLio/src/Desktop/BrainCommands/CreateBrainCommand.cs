/*
 * Asks for a name and creates a brain in the brains folder. It hands the new brain to a pending
 * brain request, else the main window, else a new brain window. Afterwards it picks a random tip,
 * marks it shown, and opens the tips window if there is more than one tip.
 */
using System;
using WelreLio.Desktop.BrainCommands;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.CreateBrain")]
    public class CreateBrainCommand : ABrainMenuCommand
    {
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return App.CanCreateBrains;
        }

        CreateBrainDialog createBrainDialog;

        protected override void Execute(BrainMenuCommandContext context)
        {
            string brainName = null;
            // The dialog reports the name through this callback; if the callback is never called,
            // the name stays null and creation is skipped.
            createBrainDialog =new CreateBrainDialog(name=> { brainName = name; });
            createBrainDialog.Run(ABrainMenuCommand.MainWindow);
            // A missing or whitespace-only name creates nothing and shows no tip.
            if (!string.IsNullOrWhiteSpace(brainName))
            {
                var newBrain = App.BrainManager.CreateBrain(App.BrainsFolder, brainName);
                if(newBrain!=null)
                {
                    if (WindowManager.PendingBrainRequest != null)
                    {
                        WindowManager.PendingBrainRequest.OnBrainCreated(newBrain);
                    }
                    else if (ABrainMenuCommand.MainWindow != null)
                    {
                        ABrainMenuCommand.MainWindow.OpenBrain(newBrain, true);
                    }
                    else
                    {
                        WindowManager.OpenBrainWindow(newBrain);
                    }
                }

                // Tips still run when CreateBrain returned null, as long as a name was given.
                var tips = Tip.GetTips(null);
                if (tips.Length > 0)
                {
                    var tip = tips[new Random().Next(tips.Length)];
                    tip.MarkAsShown();

                    // With exactly one tip, that tip is marked shown but no window opens.
                    if (tips.Length > 1)
                    {
                        App.TipsWindow = new TipsWindow(ABrainMenuCommand.ActiveExplorer, TipsWindow.TipsMode.AfterBrainCreated, tip);
                        App.TipsWindow.ShowCentered(ABrainMenuCommand.MainWindow);
                        App.TipsWindow.Activate();
                    }
                }
            }
        }
    }
}
