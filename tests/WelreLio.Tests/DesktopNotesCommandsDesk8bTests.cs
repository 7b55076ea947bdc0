using Xunit;

namespace WelreLio.Tests
{
    [Collection("Notes editor in front")] // EditorCommand.ActiveContext is one shared slot
    public class DesktopNotesCommandsDesk8bTests
    {
        // Notes.ToplevelStyleLabel, found in the command manager, is kept out of the menu and the command palette and runs only
        // while a notes editor is in front.
        [Fact]
        public void CommandManager_ToplevelStyleLabelRunsOnlyWhileANotesEditorIsInFront()
        {
            var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.NotesCommands.ToplevelStyleLabelCommand>();
            Assert.False(command.ShowInMenu);
            Assert.False(command.ShowInCommandPalette);
            try
            {
                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = null;
                Assert.False(command.Run(new CommandContext()));
                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = new WelreLio.Desktop.NotesCommands.NotesEditorContext();
                Assert.True(command.Run(new CommandContext()));
            }
            finally
            {
                WelreLio.Desktop.NotesCommands.EditorCommand.ActiveContext = null;
            }
        }
    }
}
