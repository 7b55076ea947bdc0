using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the window registers with the app's window manager and shows itself on the Xwt stand-in
    public class UiLockableWindowTests
    {
        // The lockable dialog of _xxxxx_xx____x___x_____ refuses to close until CanClose is set.
        [Fact]
        public void LockableWindow_BlocksTheUi_AndStaysOpenUntilItMayClose()
        {
            var window = new WelreLio._xxxxx_xx____x___x_____.LockableWindow { Content = new Xwt.Label("Saving...") };
            window.ShowModeless(null);

            Assert.False(window.Close());
            Assert.True(window.Visible);

            window.CanClose = true;
            Assert.True(window.Close());
            Assert.False(window.Visible);
        }
    }
}
