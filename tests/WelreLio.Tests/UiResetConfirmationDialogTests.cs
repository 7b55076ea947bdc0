using System.Linq;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    public class UiResetConfirmationDialogTests
    {
        class ResetDialog : ResetConfirmationDialog
        {
            public Xwt.Button Ok => OkButton;
        }

        // Resetting asks twice: the dialog's OK button stays disabled until both of its check boxes are ticked,
        // and is disabled again when one is cleared.
        [Fact]
        public void ResetConfirmationDialog_OkOnlyWhenBothBoxesAreTicked()
        {
            var dialog = new ResetDialog();
            var boxes = ((Xwt.Box)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
            Assert.Equal(2, boxes.Count);
            Assert.False(dialog.Ok.Sensitive);

            boxes[0].State = Xwt.CheckBoxState.On;
            Assert.False(dialog.Ok.Sensitive);

            boxes[1].State = Xwt.CheckBoxState.On;
            Assert.True(dialog.Ok.Sensitive);

            boxes[0].State = Xwt.CheckBoxState.Off;
            Assert.False(dialog.Ok.Sensitive);
        }
    }
}
