using Xunit;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;

namespace WelreLio.Tests
{
    // 015 Desktop/ commands run through their first-commit classes: the brain list's refresh and the command search shortcut.
    [Collection("Xwt application")] // Options.CommandSearch closes the popups that the key-router tests open
    public class DesktopCommandsDesk8Tests
    {
        // View.RefreshBrainsList reloads the brain list that the desktop shows (not from the server); with none shown it
        // still runs and does nothing.
        [Fact]
        public void RefreshBrainsList_ReloadsTheBrainListThatIsShown()
        {
            var command = new RefreshBrainsListCommand();
            var list = new BrainsListDouble();
            try
            {
                DesktopApp.BrainsList = null;
                Assert.True(command.Run(new WelreLio.CommandContext()));

                DesktopApp.BrainsList = list;
                Assert.True(command.Run(new WelreLio.CommandContext()));
                Assert.Equal("reload False", list.Calls);
            }
            finally
            {
                DesktopApp.BrainsList = null;
            }
        }

        // Options.CommandSearch needs a window in front; it hides the navigator's search, focuses the window's search box
        // and puts the command prefix into it.
        [Fact]
        public void CommandSearchShortcut_RunsOnlyWithAWindowInFront()
        {
            var command = new WelreLio.Desktop.Options.CommandSearchShortcut();
            var window = new CommandWindowDouble();
            try
            {
                AppCommand.ActiveWindow = null;
                Assert.False(command.Run(new WelreLio.CommandContext()));

                AppCommand.ActiveWindow = window;
                Assert.True(command.Run(new WelreLio.CommandContext()));
                Assert.Equal("search hidden; focus", window.Calls);
                Assert.NotNull(window.SearchText);
                Assert.False(command.RestoresFocus);
            }
            finally
            {
                AppCommand.ActiveWindow = null;
            }
        }

        class BrainsListDouble : IBrainsList
        {
            public string Calls = "";

            public void Reload(bool force) => Calls += "reload " + force;
        }

        class CommandWindowDouble : ICommandWindow, ICommandNavigator, ICommandSearchBox
        {
            public string Calls = "";

            public ICommandNavigator Navigator => this;

            public ICommandSearchBox SearchBox => this;

            public string SearchText { get; set; }

            public void SetSearchVisible(bool visible) => Calls += visible ? "search shown; " : "search hidden; ";

            public void SetFocus() => Calls += "focus";
        }
    }
}
