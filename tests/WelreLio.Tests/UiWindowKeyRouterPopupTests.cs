using System;
using System.Linq;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiWindowKeyRouterPopupTests
    {
        static Xwt.KeyboardKey Key(ConsoleKey key) => Xwt.KeyboardKey.AllKeys.First(k => k.ConsoleKey == key);

        // The desktop's key router (WindowKeyRouter): a key goes to the window in front; Escape first closes the popup
        // shown over the windows and goes no further.
        [Fact]
        public void WindowKeyRouter_EscapeClosesThePopupElseTheKeyGoesToTheWindowInFront()
        {
            var back = new AppWindow();
            var front = new AppWindow();
            var popup = new Xwt.Window();
            string pressed = null;
            back.KeyHandler = key => { pressed = "back"; return true; };
            front.KeyHandler = key => { pressed = "front " + key.ConsoleKey; return true; };
            try
            {
                back.Show();
                front.Show();
                popup.Show();
                PopupManager.Current.SetActivePopup(popup);

                Assert.True(WindowKeyRouter.HandleKey(Key(ConsoleKey.Escape)));
                Assert.False(popup.Visible);
                Assert.Null(pressed);

                Assert.True(WindowKeyRouter.HandleKey(Key(ConsoleKey.Escape)));
                Assert.Equal("front Escape", pressed);
            }
            finally
            {
                front.Dispose();
                back.Dispose();
                popup.Dispose();
            }
        }
    }
}
