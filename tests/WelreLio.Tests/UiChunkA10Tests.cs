using System;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the conditions take the folder's main window (an Xwt window)
    public class UiChunkA10Tests
    {
        // The "BrainVisible" menu condition of _x_x_x_________xx_____x holds only for a window that shows a brain.
        [Fact]
        public void BrainVisibleCondition_HoldsOnlyForAWindowShowingABrain()
        {
            var condition = new WelreLio._x_x_x_________xx_____x._xxxx___xxxxx_x_x_xxxx();
            Assert.False(condition.___x___x__x_x_x_xxx__x_x(null));

            using (var window = new WelreLio._x_x_x_________xx_____x.__x_xx__xxxx_x___xxxx__())
            {
                Assert.False(condition.___x___x__x_x_x_xxx__x_x(window));
                window._x_xx__xx__x__x_x_xx_ = new object();
                Assert.True(condition.___x___x__x_x_x_xxx__x_x(window));
            }
        }
        class ExportOptionsProbe : WelreLio.Desktop.ExportOptionsDialog
        {
            public ExportOptionsProbe(bool useAlternateText) : base("Brain", useAlternateText)
            {
            }

            public Xwt.Button Ok => OkButton;
        }

        // The export options dialog enables its OK button only once both confirmations are checked, in either text mode.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportOptionsDialog_OkOnlyOnceBothConfirmationsAreChecked(bool useAlternateText)
        {
            using (var dialog = new ExportOptionsProbe(useAlternateText))
            {
                var boxes = ((Xwt.VBox)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
                Assert.Equal(2, boxes.Count);
                Assert.False(dialog.Ok.Sensitive);

                boxes[0].Active = true;
                Assert.False(dialog.Ok.Sensitive);
                boxes[1].Active = true;
                Assert.True(dialog.Ok.Sensitive);
                boxes[0].Active = false;
                Assert.False(dialog.Ok.Sensitive);
            }
        }
    }
}

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the actions' brain in front is one shared store
    public class UiChunkA10CommandTests
    {
        // View.CollapseAll (CollapseAllCommand.2), found in the command manager, runs only while the brain in front shows
        // its outline and some node can still be collapsed; then it collapses the outline.
        [Fact]
        public void CommandManager_CollapseAllCollapsesTheOutlineOnlyWhileItCan()
        {
            var plex = new PlexDouble();
            var brain = new BrainDouble(plex);
            try
            {
                var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.Commands.CollapseAllCommand>();
                Assert.False(command.Run(new CommandContext()));

                WelreLio.Desktop.Actions.ActionBase.Brain = brain;
                Assert.False(command.Run(new CommandContext()));
                Assert.Equal(0, plex.Collapsed);

                plex.Collapsible = true;
                Assert.True(command.Run(new CommandContext()));
                Assert.Equal(1, plex.Collapsed);

                brain.IsPlexActive = false;
                Assert.False(command.Run(new CommandContext()));
                Assert.Equal(1, plex.Collapsed);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.Brain = null;
            }
        }

        private sealed class PlexDouble : WelreLio.Desktop.Actions.IActionPlex
        {
            public bool Collapsible;
            public int Collapsed;
            public bool CanCollapseAll() => Collapsible;
            public void CollapseAll() { Collapsed++; Collapsible = false; }
            public void MoveDown() { }
            public void MoveLeft() { }
            public void CancelSelection() { }
        }

        private sealed class BrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public BrainDouble(WelreLio.Desktop.Actions.IActionPlex plex) { Plex = plex; }
            public WelreLio.Desktop.Actions.IActionPlex Plex { get; }
            public bool IsPlexActive { get; set; } = true;
            public WelreLio.Desktop.Actions.IThoughtHistory History => null;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) { }
        }
    }
}
