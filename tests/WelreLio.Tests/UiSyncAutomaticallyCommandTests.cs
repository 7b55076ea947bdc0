using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // Commands of 015 built in place of their fuller versions, run by name through the command manager.
    [Collection("Chosen brain and desktop")] // the commands' brain session is one shared store
    public class UiSyncAutomaticallyCommandTests
    {
        // Brain.SyncAutomatically turns automatic sync on and off for the brain in front (checked while it is on); while the
        // sync service cannot be reached it does not run.
        [Fact]
        public void SyncAutomatically_TogglesAutoSyncOfTheBrainInFrontOnlyWhileSyncIsAvailable()
        {
            var session = new WelreLio.Model.BrainSession();
            session.Open(new WelreLio.Model.Brain(), null, false);
            var command = CommandManager.Get<WelreLio.Desktop.Commands.SyncAutomaticallyCommand>();
            try
            {
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                App.IsSyncAvailable = false;
                Assert.False(command.Run(new CommandContext()));
                Assert.False(command.IsChecked(new CommandContext()));

                App.IsSyncAvailable = true;
                Assert.True(command.Run(new CommandContext()));
                Assert.True(command.IsChecked(new CommandContext()));
                Assert.True(App.BrainManager.IsAutoSyncEnabled(session.Brain.Info));

                Assert.True(command.Run(new CommandContext()));
                Assert.False(command.IsChecked(new CommandContext()));
            }
            finally
            {
                App.IsSyncAvailable = false;
                App.BrainManager.DisableAutoSync(session.Brain.Info);
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
            }
        }
    }
}
