using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiLinkInputDialogTests
    {
        // The link dialog accepts only a web address: a text that is no address leaves OK disabled.
        [Fact]
        public void LinkInputDialog_TextThatIsNoAddress_LeavesOkDisabled()
        {
            var dialog = new WelreLio.Dialogs.LinkInputDialog();
            dialog.LinkUrl = "not an address";
            Assert.False(dialog.OkButton.Sensitive);
        }
    }
}
