using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    // 015 Desktop/Commands: brain commands run by name through the command manager on the brain of the window in front.
    [Collection("Chosen brain and desktop")] // the commands' brain and session are one shared store
    public class DesktopSetBrainIconCommandTests
    {
        // Brain.SetBrainIcon (Desktop/Commands/SetBrainIconCommand.cs) runs only on an open brain that is not read-only and
        // that the user owns; it then asks for an image file, and the stand-in's cancelled file dialog leaves the icon as it was.
        [Fact]
        public void SetBrainIcon_RunsOnlyOnAWritableBrainTheUserOwns()
        {
            var model = new WelreLio.Model.Brain { IsReadOnly = true, IconPath = "old.png" };
            model.Info.Access = WelreLio.Model.BrainAccess.Owner;
            var session = new WelreLio.Model.BrainSession();
            session.Open(model, null, false);
            try
            {
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
                WelreLio.Model.BrainContext.CurrentBrain = null;
                Assert.False(CommandManager.Execute("Brain.SetBrainIcon", new CommandContext()));

                WelreLio.Desktop.Commands.AppCommand.ActiveSession = session;
                Assert.False(CommandManager.Execute("Brain.SetBrainIcon", new CommandContext()));

                model.IsReadOnly = false;
                model.Info.Access = WelreLio.Core.Enums.AccessRole.Writer;
                Assert.False(CommandManager.Execute("Brain.SetBrainIcon", new CommandContext()));

                model.Info.Access = WelreLio.Model.BrainAccess.Owner;
                Assert.True(CommandManager.Execute("Brain.SetBrainIcon", new CommandContext()));
                Assert.Equal("old.png", model.IconPath);
            }
            finally
            {
                WelreLio.Desktop.Commands.AppCommand.ActiveSession = null;
            }
        }
    }
}
