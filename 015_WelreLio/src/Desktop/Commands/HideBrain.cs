/*
 * Hides a remote brain by recording a hide preference for the brain and its user, then updating
 * the launcher so the change shows.
 */
namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.HideBrain")]
    public class HideBrain : CommandBase
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess;
        }

        public override bool IsVisibleInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess;
        }

        public override bool IsVisibleInFloatingMenuInternal(BrainScreen brainScreen)
        {
            // Appears in the floating menu only while the launcher is showing this brain.
            return BrainsOpener.Launcher.IsShowing(Brain);
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            App.BrainPreferences.Hide(Brain.BrainId, Brain.UserId);
            BrainsOpener.Launcher.Update();
        }
    }
}
