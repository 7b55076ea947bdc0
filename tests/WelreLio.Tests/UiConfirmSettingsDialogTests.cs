using System.Linq;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    public class UiConfirmSettingsDialogTests
    {
        class SettingsDialog : ConfirmSettingsDialog
        {
            public SettingsDialog(bool extraNote) : base("Settings", extraNote) { }
        }

        // Confirming a settings change: the extra note is shown only when asked for (the two boxes that enable OK are
        // tested in UiValviDexConfirmationDialogTests).
        [Fact]
        public void ConfirmSettingsDialog_ShowsTheExtraNoteOnlyWhenAskedFor()
        {
            Assert.Equal(3, ((Xwt.Box)new SettingsDialog(false).Content).Children.Count());

            var dialog = new SettingsDialog(true);
            var children = ((Xwt.Box)dialog.Content).Children.ToList();
            Assert.Equal(2, children.OfType<Xwt.Label>().Count());
        }
    }
}
