using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog registers with the app's dialogs and shows itself on the Xwt stand-in
    public class UiButtonDialogTests
    {
        // The button dialog (Dialogs/DialogWindow): shown, its extra button stands in the row's left part and runs its
        // action, its cancel button stands in the right part and closes the dialog.
        [Fact]
        public void ButtonDialog_ExtraButtonRunsItsAction_CancelButtonClosesTheDialog()
        {
            var dialog = new WelreLio.Dialogs.DialogWindow();
            bool more = false, accepted = false;
            try
            {
                dialog.Content = new Xwt.Label("Import the calendar?");
                dialog.SetDefaultButton("Import", () => accepted = true);
                dialog.AddCancelButton();
                dialog.AddLeftButton("More", () => more = true);
                dialog.ShowModeless(null);
                Assert.True(dialog.Visible);

                var row = (Xwt.HBox)((Xwt.VBox)((Xwt.Window)dialog).Content).Children.Last();
                var left = (Xwt.HBox)row.Children.First();
                var right = (Xwt.HBox)row.Children.Last();

                ((Xwt.Button)left.Children.Single()).Click();
                Assert.True(more);

                ((Xwt.Button)right.Children.Single()).Click();
                Assert.False(dialog.Visible);
                Assert.False(accepted);
            }
            finally
            {
                dialog.Dispose();
            }
        }
    }
}
