/*
 * Removes the current brain's icon by opening a temporary BrainSession on the brain, calling
 * RemoveBrainIcon and closing it again. IsVisible opens and closes such a session as well, and
 * shows the command only when an icon path exists.
 */
using WelreLio.Model;

namespace WelreLio.Desktop.Commands
{
    [CommandId("Brain.RemoveBrainIcon")]
    public class RemoveBrainIconCommand : BrainCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return HasBrain && !CurrentBrain.IsReadOnly && CanEdit;
        }

        public override bool IsVisible(CommandContext context)
        {
            // A disabled command returns early here, so no session is opened just to check
            // visibility.
            if (!CanExecute(context))
            {
                return false;
            }
            BrainSession brainSession = (BrainSession)App.Services.Get<IBrainSession>();
            brainSession.Open(CurrentBrain, null, false);
            bool result = !string.IsNullOrEmpty(brainSession.GetBrainIconPath());
            brainSession.Close(false);
            return result;
        }

        protected override void Execute(CommandContext context)
        {
            BrainSession brainSession = App.Services.Get<BrainSession>();
            brainSession.Open(CurrentBrain, null, false);
            brainSession.RemoveBrainIcon();
            brainSession.Close(false);
        }
    }
}
