using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiValviDexConfirmationDialogTests
    {
        class Confirm : WelreLio.Desktop.ConfirmSettingsDialog
        {
            public Confirm(bool showNote) : base("Delete brain", showNote)
            {
            }

            public Xwt.Button Ok => OkButton;
        }

        // Run modally, the confirmation (ConfirmSettingsDialog, built once for its copies, ValviDex's among them; its note
        // is tested in UiConfirmSettingsDialogTests) is answered with its confirm button once both boxes are ticked; the
        // answer is that button's label.
        [Fact]
        public void ConfirmationDialog_RunModal_AnswersWithTheConfirmButtonOnceBothBoxesAreTicked()
        {
            var dialog = new Confirm(false);
            Xwt.Application.Invoke(() => {
                var boxes = ((Xwt.Box)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
                boxes[0].State = Xwt.CheckBoxState.On;
                Assert.False(dialog.Ok.Sensitive);
                boxes[1].State = Xwt.CheckBoxState.On;
                Assert.True(dialog.Ok.Sensitive);
                dialog.Ok.Click();
            });

            string answer = dialog.RunModal(null);

            Assert.Equal(dialog.Ok.Label, answer);
            Assert.False(dialog.Visible);
        }
    }
}
