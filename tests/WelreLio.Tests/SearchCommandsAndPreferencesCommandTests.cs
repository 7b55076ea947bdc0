using Xunit;
using WelreLio.Desktop.Commands;

namespace WelreLio.Tests
{
    // The command search of the scrambled app folder, run by name.
    [Collection("Xwt application")] // the command closes the popup in front and sets the window in front, as the key-router tests do
    public class SearchCommandsAndPreferencesCommandTests
    {
        // Application.SearchCommandsAndPreferences (015 _x_x_x_________xx_____x/___x_xxxxx_xx_xx____xxx_/
        // SearchCommandsAndPreferencesCommand.cs), run by name through the command manager: refused with no window in front;
        // with one, the popup in front is closed and the window's search box takes the focus and its text.
        [Fact]
        public void SearchCommandsAndPreferences_RunsOnlyWithAWindowInFront()
        {
            var window = new CommandWindowDouble();
            var popup = new Xwt.Window();
            try
            {
                popup.Show();
                WelreLio.Desktop.PopupManager.Current.SetActivePopup(popup);

                AppCommand.ActiveWindow = null;
                Assert.False(WelreLio.Desktop.CommandManager.Execute("Application.SearchCommandsAndPreferences", new CommandContext()));
                Assert.True(popup.Visible);

                AppCommand.ActiveWindow = window;
                Assert.True(WelreLio.Desktop.CommandManager.Execute("Application.SearchCommandsAndPreferences", new CommandContext()));
                Assert.False(popup.Visible);
                Assert.Equal("focus", window.Calls);
                Assert.NotNull(window.SearchText);
            }
            finally
            {
                AppCommand.ActiveWindow = null;
                popup.Dispose();
            }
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
