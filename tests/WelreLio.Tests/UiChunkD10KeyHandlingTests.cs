using System;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiChunkD10KeyHandlingTests
    {
        static Xwt.KeyboardKey Key(ConsoleKey key) => Xwt.KeyboardKey.AllKeys.First(k => k.ConsoleKey == key);

        // The key router of _xxx__xxxxxx___xx____xx (KeyDownEventHandler): Escape closes the popup in front and goes no
        // further; with no popup it cancels the running operation and goes on to the window shown last; once that window
        // is disposed, keys go to the one shown before it.
        [Fact]
        public void KeyDownEventHandler_EscapeClosesPopupThenCancelsOperation_KeysGoToTheTopWindow()
        {
            var back = new WelreLio._xxx__xxxxxx___xx____xx.KeyHandlingWindow();
            var front = new WelreLio._xxx__xxxxxx___xx____xx.KeyHandlingWindow();
            var popup = new Xwt.Window();
            string pressed = null;
            back.KeyPressedHandler = key => { pressed = "back " + key.ConsoleKey; return true; };
            front.KeyPressedHandler = key => { pressed = "front " + key.ConsoleKey; return true; };
            try
            {
                back.Show();
                front.Show();
                popup.Show();
                WelreLio.Desktop.PopupManager.Current.SetActivePopup(popup);

                Assert.True(WelreLio._xxx__xxxxxx___xx____xx.KeyDownEventHandler.HandleKeyDown(Key(ConsoleKey.Escape)));
                Assert.False(popup.Visible);
                Assert.Null(pressed);

                WelreLio.Desktop.OperationTracker.Current = new WelreLio.Desktop.OperationTracker();
                Assert.True(WelreLio._xxx__xxxxxx___xx____xx.KeyDownEventHandler.HandleKeyDown(Key(ConsoleKey.Escape)));
                Assert.Null(WelreLio.Desktop.OperationTracker.Current);
                Assert.Equal("front Escape", pressed);

                front.Dispose();
                Assert.True(WelreLio._xxx__xxxxxx___xx____xx.KeyDownEventHandler.HandleKeyDown(Key(ConsoleKey.A)));
                Assert.Equal("back A", pressed);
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
