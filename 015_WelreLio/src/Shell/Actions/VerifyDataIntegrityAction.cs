/*
 * Runs the data integrity verifier over a brain, preferring the desktop's current brain and
 * otherwise falling back to the action's own Brain, and passes the main window to Run.
 */
using System;
using WelreLio.Shell.Tools;
using Xwt;
using WelreLio.Shell;
using WelreLio.Core;
using WelreLio.Utilities;

namespace WelreLio.Shell.Actions
{
    [Action("Application.VerifyDataIntegrity")]
    public class VerifyDataIntegrityAction : DesktopAction
    {
        public override bool CanExecute(ActionContext context)
        {
            // With a current brain the action is always enabled; the read-only and local-data
            // checks apply only to the fallback Brain, matching the choice Execute makes.
            if (DesktopApp.CurrentBrain != null)
                return true;

            return HasBrain
                && !Brain.IsReadOnly && HasLocalData;
        }

        protected override void Execute(ActionContext context)
        {
            DataIntegrityVerifier verifier;
            if (DesktopApp.CurrentBrain != null)
                verifier = new DataIntegrityVerifier(DesktopApp.CurrentBrain);
            else
                verifier = new DataIntegrityVerifier(Brain);

            verifier.Run(DesktopApp.MainWindow);
        }
    }
}
