using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog registers with the app's window manager and shows itself on the Xwt stand-in
    public class UiChunkD10DialogWindowTests
    {
        // The dialog window of ____xxxxx_x_xxx___x__x_: presented without buttons, its window holds the content alone and
        // stays out of the task bar; its close action (what Escape runs) closes it.
        [Fact]
        public void DialogWindow_PresentedWithoutButtons_HoldsItsContent_CloseActionClosesIt()
        {
            var dialog = new WelreLio.____xxxxx_x_xxx___x__x_.DialogWindow();
            var text = new Xwt.Label("Nothing to show");
            dialog.Content = text;

            dialog.Present(null);
            Assert.True(dialog.Visible);
            Assert.Same(text, ((Xwt.Window)dialog).Content);
            Assert.False(dialog.ShowInTaskbar);

            dialog.CloseAction();
            Assert.False(dialog.Visible);
        }
    }
}
