using System;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog registers with the app's window manager and shows itself on the Xwt stand-in
    public class UiErrorReportDialogTests
    {
        // With the app's default setting the dialog offers sending checked. It wants an answer: closing it before one of
        // its buttons is chosen is refused; choosing the button closes it.
        [Fact]
        public void ErrorReportDialog_RefusesToCloseUntilAButtonIsChosen()
        {
            var dialog = new WelreLio.Dialogs.ErrorReportDialog(true, Guid.NewGuid());
            dialog.ShowModeless(null);

            Assert.True(dialog.SendReport);
            Assert.False(dialog.Close());
            Assert.True(dialog.Visible);

            dialog.OkButton.Click();
            Assert.False(dialog.Visible);
        }
    }
}
