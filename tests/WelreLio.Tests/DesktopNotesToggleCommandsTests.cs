using Xunit;

namespace WelreLio.Tests
{
    public class DesktopNotesToggleCommandsTests
    {
        // Notes.ShowBacklinks, run through the command manager, flips its setting, and its checked state follows it.
        [Fact]
        public void ShowBacklinksCommand_RunFlipsTheSettingItMirrors()
        {
            var command = WelreLio.Desktop.CommandManager.Get<WelreLio.Desktop.NotesCommands.ShowBacklinksCommand>();
            bool before = WelreLio.Desktop.NotesCommands.UserSettings.Notes.ShowBacklinks;
            try
            {
                Assert.True(command.Run(new CommandContext()));
                Assert.Equal(!before, WelreLio.Desktop.NotesCommands.UserSettings.Notes.ShowBacklinks);
                Assert.Equal(!before, command.IsChecked(new CommandContext()));
            }
            finally
            {
                WelreLio.Desktop.NotesCommands.UserSettings.Notes.ShowBacklinks = before;
            }
        }
    }
}
