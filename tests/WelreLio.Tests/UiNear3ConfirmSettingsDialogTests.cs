using System.Linq;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    public class UiNear3ConfirmSettingsDialogTests
    {
        class SettingsDialog : ConfirmSettingsDialog
        {
            public SettingsDialog(bool extraNote) : base("Settings", extraNote) { }
            public Xwt.Button Ok => OkButton;
        }

        // Confirming a settings change: the extra note is shown only when asked for, and OK stays disabled
        // until both check boxes are ticked.
        [Fact]
        public void ConfirmSettingsDialog_ShowsTheExtraNoteAndWaitsForBothBoxes()
        {
            Assert.Equal(3, ((Xwt.Box)new SettingsDialog(false).Content).Children.Count());

            var dialog = new SettingsDialog(true);
            var children = ((Xwt.Box)dialog.Content).Children.ToList();
            Assert.Equal(2, children.OfType<Xwt.Label>().Count());
            var boxes = children.OfType<Xwt.CheckBox>().ToList();
            Assert.False(dialog.Ok.Sensitive);

            boxes[1].State = Xwt.CheckBoxState.On;
            Assert.False(dialog.Ok.Sensitive);

            boxes[0].State = Xwt.CheckBoxState.On;
            Assert.True(dialog.Ok.Sensitive);
        }
    }
}
