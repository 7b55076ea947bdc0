using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog registers with the app's window manager and shows itself on the Xwt stand-in
    public class UiChunkD10DialogBaseTests
    {
        // The dialog base of _xxxxx_xx____x___x_____: shown modeless without buttons, its window holds the content alone
        // (no button row) and stays out of the task bar; closed, it goes away.
        [Fact]
        public void DialogBase_ShownWithoutButtons_HoldsItsContentAlone_ClosesAway()
        {
            var dialog = new WelreLio.Dialogs.DialogBase();
            var text = new Xwt.Label("Nothing to report");
            dialog.Content = text;

            dialog.ShowModeless(null);
            Assert.True(dialog.Visible);
            Assert.Same(text, ((Xwt.Window)dialog).Content);
            Assert.False(dialog.ShowInTaskbar);

            dialog.Close();
            Assert.False(dialog.Visible);
        }
    }
}
