using System.Reflection;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiUrlCommandTests
    {
        static bool Handle(string command) =>
            (bool)typeof(WelreLio.UrlHandling.UrlCommandHandler)
                .GetMethod("HandleCommand", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { command });

        // A "Present" command sent to the running app brings up its main window: a new one when none is open, the same
        // one afterwards; any other command is refused.
        [Fact]
        public void HandleCommand_PresentShowsTheMainWindowOnce_OtherCommandsAreRefused()
        {
            Assert.True(Handle("Present/extra"));
            var window = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current;
            Assert.NotNull(window);
            Assert.True(window.Visible);

            Assert.True(Handle("Present"));
            Assert.Same(window, WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.Current);

            Assert.False(Handle("Open"));
            window.Close();
        }
    }
}
