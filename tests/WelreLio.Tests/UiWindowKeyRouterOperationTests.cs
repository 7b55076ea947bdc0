using System;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiWindowKeyRouterOperationTests
    {
        static Xwt.KeyboardKey Key(ConsoleKey key) => Xwt.KeyboardKey.AllKeys.First(k => k.ConsoleKey == key);

        // WindowKeyRouter: with no popup open, Escape cancels the running operation and then goes to the window in
        // front; once that window is disposed, keys go to the one behind it.
        [Fact]
        public void WindowKeyRouter_EscapeCancelsTheRunningOperation_KeysGoToTheWindowInFront()
        {
            var back = new WelreLio.Desktop.AppWindow();
            var front = new WelreLio.Desktop.AppWindow();
            string pressed = null;
            back.KeyHandler = key => { pressed = "back " + key.ConsoleKey; return true; };
            try
            {
                back.Show();
                front.Show();
                var operation = new WelreLio.Desktop.OperationTracker();
                WelreLio.Desktop.OperationTracker.Current = operation;

                Assert.False(WelreLio.Desktop.WindowKeyRouter.HandleKey(Key(ConsoleKey.Escape)));
                Assert.Null(WelreLio.Desktop.OperationTracker.Current);
                Assert.Null(pressed);

                front.Dispose();
                Assert.True(WelreLio.Desktop.WindowKeyRouter.HandleKey(Key(ConsoleKey.A)));
                Assert.Equal("back A", pressed);
            }
            finally
            {
                front.Dispose();
                back.Dispose();
            }
        }
    }
}
