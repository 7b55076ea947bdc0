using System;
using Xunit;

namespace WelreLio.Tests
{
    // Sharing: the share dialog (015 _xxxxxx_x_x_____x______/ShareDialog.cs) on the Xwt stand-in. Nothing in the first
    // commit opens it yet (nor its twin ModTools/ModPublishDialog), so the test creates and shows it.
    [Collection("Xwt application")] // the dialog registers with the app's window manager
    public class Jobs11SharingTests
    {
        // With the app's default setting the dialog offers sharing checked; closing it without an answer is refused,
        // the OK button's answer closes it.
        [Fact]
        public void ShareDialog_OffersSharingAndClosesOnlyWithAChosenButton()
        {
            var dialog = new WelreLio._xxxxxx_x_x_____x______.ShareDialog(false, Guid.NewGuid());
            dialog.ShowModeless(null);

            Assert.True(dialog.IsShareChecked);
            Assert.False(dialog.Close());
            Assert.True(dialog.Visible);

            ((WelreLio.Dialogs.DialogBase)dialog).OkButton.Click();
            Assert.False(dialog.Visible);
        }
    }
}
