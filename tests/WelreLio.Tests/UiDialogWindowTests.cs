using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog registers with the app's window manager and shows itself on the Xwt stand-in
    public class UiDialogWindowTests
    {
        // The base dialog (Dialogs/DialogBase): shown without buttons, its window holds the content alone;
        // its close action (what Escape runs) closes it.
        [Fact]
        public void DialogWindow_PresentedWithoutButtons_HoldsItsContent_CloseActionClosesIt()
        {
            var dialog = new WelreLio.Dialogs.DialogBase();
            var text = new Xwt.Label("Nothing to show");
            dialog.Content = text;

            dialog.ShowModeless(null);
            Assert.True(dialog.Visible);
            Assert.Same(text, ((Xwt.Window)dialog).Content);

            dialog.CloseAction();
            Assert.False(dialog.Visible);
        }
    }
}
