using System.Linq;
using WelreLio._xx_x_xx___xxxx_xxxxxx_x;
using WelreLio.Desktop;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // App.ForceDarkTheme is the app's one theme switch
    public class UiThemeContrastAndConfirmBackupDialogTests
    {
        // A colour is kept visible on the theme's background: on the light theme a near-white colour gives way to the
        // contrast colour, on the dark theme (forced through the app's setting) a near-black one does.
        [Fact]
        public void Theme_ColourTooCloseToTheBackground_GivesWayToTheContrastColour()
        {
            var white = Xwt.Drawing.Colors.White;
            var black = Xwt.Drawing.Colors.Black;
            bool forced = App.ForceDarkTheme;
            bool system = PlatformServices.UiPlatform.IsDarkTheme;
            try
            {
                PlatformServices.UiPlatform.IsDarkTheme = false;
                App.ForceDarkTheme = false;
                Assert.Equal(ThemeColors.ContrastFallback, DistribHelpers.EnsureVisibleColor(white));
                Assert.Equal(black, DistribHelpers.EnsureVisibleColor(black));

                App.ForceDarkTheme = true;
                Assert.Equal(white, DistribHelpers.EnsureVisibleColor(white));
                Assert.Equal(ThemeColors.ContrastFallback, DistribHelpers.EnsureVisibleColor(black));
            }
            finally
            {
                App.ForceDarkTheme = forced;
                PlatformServices.UiPlatform.IsDarkTheme = system;
            }
        }

        class BackupDialog : ConfirmBackupDialog
        {
            public BackupDialog(string name, bool restore) : base(name, restore) { }
            public Xwt.Button Ok => OkButton;
        }

        // A restore over a brain is confirmed twice before it may run: OK stays off until both boxes are ticked.
        [Fact]
        public void ConfirmBackupDialog_RestoreNeedsBothConfirmations()
        {
            var dialog = new BackupDialog("Projects", true);
            var boxes = ((Xwt.Box)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
            Assert.Equal(2, boxes.Count);
            Assert.False(dialog.Ok.Sensitive);

            boxes[1].State = Xwt.CheckBoxState.On;
            Assert.False(dialog.Ok.Sensitive);
            boxes[0].State = Xwt.CheckBoxState.On;
            Assert.True(dialog.Ok.Sensitive);
        }
    }
}
