using Xunit;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;

namespace WelreLio.Tests
{
    // 015 Desktop/ commands run through their own classes: the brain list's refresh and the command search shortcut.
    [Collection("Xwt application")] // Options.CommandSearch closes the popups that the key-router tests open
    public class DesktopBrainListAndCommandSearchTests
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

            public void SortItems() => Calls += "sort; ";

            public void RefreshView() => Calls += "show; ";

            public void SavePreferences() => Calls += "save";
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

    // Brain.SetActiveThought (015 Desktop/Commands): shown for the brain's active thought while the main view shows the
    // outline; run, it makes that thought the active one in the brain window in front.
    [Collection("Chosen brain and desktop")] // the commands' brain is one shared store
    public class DesktopSetActiveThoughtCommandTests
    {
        [Fact]
        public void SetActiveThought_ActivatesTheBrainsActiveThoughtInTheWindowInFront()
        {
            var command = new SetActiveThoughtCommand();
            var window = new BrainWindowDouble();
            var thought = new WelreLio.Core.Model.Thought { Id = System.Guid.NewGuid(), Name = "plan" };
            try
            {
                AppCommand.MainView = window;
                AppCommand.BrainWindow = window;
                AppCommand.Brain = new WelreLio.Core.Brain();
                Assert.False(command.IsVisible(new WelreLio.CommandContext()));

                AppCommand.Brain.ActiveThought = thought;
                Assert.True(command.IsVisible(new WelreLio.CommandContext()));
                Assert.True(command.Run(new WelreLio.CommandContext()));
                Assert.Equal(thought.Id + " True", window.Activated);
            }
            finally
            {
                AppCommand.MainView = null;
                AppCommand.BrainWindow = null;
                AppCommand.Brain = null;
            }
        }

        class BrainWindowDouble : IMainView, IMainViewState, IThoughtActivator
        {
            public string Activated;

            public IMainViewState State => this;

            public WelreLio.Model.Views.ViewMode ViewMode => WelreLio.Model.Views.ViewMode.Outline;

            public void ActivateThought(System.Guid thoughtId, bool select, object origin) => Activated = thoughtId + " " + select;
        }
    }
}

