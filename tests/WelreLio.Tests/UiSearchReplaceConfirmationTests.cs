using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the dialog is built on the Xwt stand-in
    public class UiSearchReplaceConfirmationTests
    {
        // The two-box confirmation (ConfirmUpdateDialog, built once for its copies, the replace-all confirmation of
        // ____xxxxx_x_xxx___x__x_ among them) lets the user confirm only after ticking both of its check boxes;
        // unticking one disables the confirm button again.
        [Fact]
        public void SearchReplaceConfirmation_ConfirmsOnlyWithBothBoxesTicked()
        {
            var dialog = new WelreLio.Desktop.ConfirmUpdateDialog();
            var ok = dialog.OkButton;
            var boxes = ((Xwt.Box)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();

            Assert.Equal(2, boxes.Count);
            Assert.False(ok.Sensitive);

            boxes[0].Active = true;
            Assert.False(ok.Sensitive);

            boxes[1].Active = true;
            Assert.True(ok.Sensitive);

            boxes[0].Active = false;
            Assert.False(ok.Sensitive);
        }
    }
}
