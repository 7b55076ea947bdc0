using System;
using Xunit;

namespace WelreLio.Tests
{
    // Classes of 015 built in place of their fuller versions, run through the program's own code.
    [Collection("Chosen brain and desktop")] // the actions' brain in front is one shared store
    public class UiExpandAllCommandTests
    {
        // View.ExpandAll of the main window's commands (_xxxx__x_xxx_x_x_x___x__/_____xx_xx_x__x_x__xx/ExpandAllCommand.cs),
        // run by name through the command manager, expands the plex of the brain in front; it does not run in the outline
        // view, nor while no plex is shown.
        [Fact]
        public void CommandManager_ExpandAllExpandsThePlexOutsideTheOutlineView()
        {
            var plex = new ExpandPlexDouble { ViewMode = WelreLio.Model.Views.ViewMode.Normal };
            var brain = new ExpandBrainDouble { Plex = plex };
            try
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.ExpandAll", new CommandContext()));

                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("View.ExpandAll", new CommandContext()));
                Assert.Equal(1, plex.Expansions);

                plex.ViewMode = WelreLio.Model.Views.ViewMode.Outline;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("View.ExpandAll", new CommandContext()));
                Assert.Equal(1, plex.Expansions);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

        private sealed class ExpandPlexDouble : WelreLio.Desktop.Actions.IActionPlex, WelreLio.Desktop.Actions.IActionPlexSettings
        {
            public int Expansions;
            public WelreLio.Model.Views.ViewMode ViewMode { get; set; }
            public WelreLio.Desktop.Actions.IActionPlexSettings Settings => this;
            public void SetViewMode(WelreLio.Model.Views.ViewMode viewMode) => ViewMode = viewMode;
            public void ExpandAll() => Expansions++;
            public bool CanCollapseAll() => false;
            public void CollapseAll() { }
            public void MoveDown() { }
            public void MoveLeft() { }
            public void CancelSelection() { }
            public object SelectedItem => null;
        }

        private sealed class ExpandBrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public WelreLio.Desktop.Actions.IActionPlex Plex { get; set; }
            public bool IsPlexActive => true;
            public WelreLio.Desktop.Actions.IThoughtHistory History => null;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) { }
            public void DeleteLinkType(Guid linkTypeId) { }
        }
    }
}
