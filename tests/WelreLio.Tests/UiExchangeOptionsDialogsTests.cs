using System;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the conditions take the folder's main window (an Xwt window)
    public class UiExchangeOptionsDialogsTests
    {
        // The "BrainVisible" menu condition holds only for a context that shows a brain.
        [Fact]
        public void BrainVisibleCondition_HoldsOnlyForAContextShowingABrain()
        {
            var condition = new WelreLio.MenuEnablements.BrainVisbleMenuEnablementEvaluator();
            Assert.False(condition.Accepts(null));
            var context = new WelreLio.WelreLioContext();
            Assert.False(condition.Accepts(context));
            context.Brain = new WelreLio.WelreLioContext.BrainContext();
            Assert.True(condition.Accepts(context));
        }

        class ExportOptionsDouble : WelreLio.Desktop.ExportOptionsDialog
        {
            public ExportOptionsDouble(bool useAlternateText) : base("Brain", useAlternateText)
            {
            }

            public Xwt.Button Ok => OkButton;
        }

        // The export options dialog enables its OK button only once both confirmations are checked.
        [Fact]
        public void ExportOptionsDialog_OkOnlyOnceBothConfirmationsAreChecked()
        {
            using (var dialog = new ExportOptionsDouble(false))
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

        class ImportOptionsDouble : WelreLio.Desktop.ImportOptionsDialog
        {
            public Xwt.Button Ok => OkButton;
        }

        class DataExchangeDouble : WelreLio.Desktop.DataExchangeSettingsDialog
        {
            public DataExchangeDouble(bool showExtraNote) : base("Export", showExtraNote)
            {
            }

            public Xwt.Button Ok => OkButton;
        }

        // The import options dialog enables OK only once both confirmations are checked.
        [Fact]
        public void ImportOptionsDialog_OkOnlyOnceBothConfirmationsAreChecked()
        {
            using (var dialog = new ImportOptionsDouble())
            {
                var boxes = ((Xwt.VBox)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
                Assert.False(dialog.Ok.Sensitive);
                boxes[1].Active = true;
                Assert.False(dialog.Ok.Sensitive);
                boxes[0].Active = true;
                Assert.True(dialog.Ok.Sensitive);
            }
        }

        // The data exchange settings dialog shows its extra note only when asked, and enables OK only once both
        // confirmations are checked.
        [Theory]
        [InlineData(false, 3)]
        [InlineData(true, 4)]
        public void DataExchangeSettingsDialog_ExtraNoteOnlyWhenAskedAndOkOnlyWhenConfirmed(bool showExtraNote, int rows)
        {
            using (var dialog = new DataExchangeDouble(showExtraNote))
            {
                var box = (Xwt.VBox)dialog.Content;
                Assert.Equal(rows, box.Children.Count());
                var boxes = box.Children.OfType<Xwt.CheckBox>().ToList();
                Assert.False(dialog.Ok.Sensitive);
                boxes[0].Active = true;
                boxes[1].Active = true;
                Assert.True(dialog.Ok.Sensitive);
            }
        }
    }
}

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the actions' brain in front is one shared store
    public class UiCollapseAllCommandTests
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
            public void ExpandAll() { }
            public void MoveDown() { }
            public void MoveLeft() { }
            public void CancelSelection() { }
            public object SelectedItem => null;
            public WelreLio.Desktop.Actions.IActionPlexSettings Settings => null;
            public void SetViewMode(WelreLio.Model.Views.ViewMode viewMode) { }
        }

        private sealed class BrainDouble : WelreLio.Desktop.Actions.IActionBrain
        {
            public BrainDouble(WelreLio.Desktop.Actions.IActionPlex plex) { Plex = plex; }
            public WelreLio.Desktop.Actions.IActionPlex Plex { get; }
            public bool IsPlexActive { get; set; } = true;
            public WelreLio.Desktop.Actions.IThoughtHistory History => null;
            public WelreLio.Desktop.Actions.IActionBrainInfo Info => null;
            public void Navigate(Guid thoughtId, bool isHome, object origin) { }
            public void DeleteLinkType(Guid linkTypeId) => throw new NotSupportedException();
        }
    }
}
