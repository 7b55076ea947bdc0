using Xunit;

namespace WelreLio.Tests
{
    [Collection("Chosen brain and desktop")] // the actions' view in front is one shared slot
    public class DesktopToggleNotesLayoutActionTests
    {
        private sealed class ViewDouble : WelreLio.Desktop.Actions.IActionView
        {
            public WelreLio.Desktop.Actions.IActionSearchBox SearchBox => null;
        }

        // Notes.ToggleNotesLayout (the action) is off while no view is in front; run, it switches the notes layout between
        // one column and two columns with a splitter.
        [Fact]
        public void ToggleNotesLayoutAction_SwitchesOneAndTwoColumns()
        {
            var action = new WelreLio.Desktop.Actions.ToggleNotesLayoutAction();
            var key = new WelreLio.Desktop.Actions.KeyboardHandlingResult();
            var layout = App.Settings.NotesLayout;
            try
            {
                App.Settings.NotesLayout = Ixlerio.NotesLayoutMode.OneColumn;
                WelreLio.Desktop.Actions.ActionBase.ActiveView = null;
                Assert.False(action.Run(key));
                Assert.Equal(Ixlerio.NotesLayoutMode.OneColumn, App.Settings.NotesLayout);

                WelreLio.Desktop.Actions.ActionBase.ActiveView = new ViewDouble();
                Assert.True(action.Run(key));
                Assert.Equal(Ixlerio.NotesLayoutMode.TwoColumnWithSplitter, App.Settings.NotesLayout);
                Assert.True(action.Run(key));
                Assert.Equal(Ixlerio.NotesLayoutMode.OneColumn, App.Settings.NotesLayout);
            }
            finally
            {
                WelreLio.Desktop.Actions.ActionBase.ActiveView = null;
                App.Settings.NotesLayout = layout;
            }
        }
    }
}
