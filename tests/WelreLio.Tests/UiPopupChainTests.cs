using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")]
    public class UiPopupChainTests
    {
        // A menu popup opened on a widget of the main window closes the popup that was open before it (one popup at a
        // time), and once it is closed itself it is released on the UI loop and says it was closed just now.
        [Fact]
        public void MenuPopup_OpeningOneClosesTheOtherAndClosingReleasesIt()
        {
            Xwt.Application.Initialize();
            var main = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CreateForUser(null);
            var button = new Xwt.Label("menu");
            main.Content = button;
            main.Bounds = new Xwt.Rectangle(100, 100, 400, 300);
            main.Show();

            var first = new WelreLio.UI.MenuPopup(button) { Width = 120, Height = 80 };
            first.Show(button);
            var second = new WelreLio.UI.MenuPopup(button) { Width = 120, Height = 80 };
            second.Show(button);
            Xwt.Application.MainLoop();

            Assert.True(first.WasClosed);
            Assert.True(first.IsDisposed);
            Assert.True(second.Visible);
            Assert.False(second.WasClosed);

            second.Close();
            Xwt.Application.MainLoop();

            Assert.True(second.WasClosedRecently);
            Assert.True(second.IsDisposed);
            main.Close();
        }
    }
}
