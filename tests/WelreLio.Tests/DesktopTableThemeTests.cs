using System.Collections.Generic;
using Xunit;

namespace WelreLio.Tests
{
    // The table theme's copy and paste commands (TableTheme.Copy / TableTheme.Paste of 015), run through their
    // own classes on the table styles of the notes in front.
    [Collection("Xwt application")] // shares Workspace.Tables with the other table theme tests
    public class DesktopTableThemeTests
    {
        private sealed class TableStylesDouble : WelreLio.Desktop.TableStylesController
        {
            public readonly List<string> Calls = new List<string>();
            private object _copied;
            public override void ClearAttributes() => Calls.Add("Clear");
            public override string Export() => "styles";
            public override void ImportStyles(string styles) => Calls.Add("Import " + styles);
            public override void CopyTheme() => _copied = "theme";
            public override object GetCopiedTheme() => _copied;
            public override void PasteTheme() => Calls.Add("Paste " + _copied);
        }

        // TableTheme.Paste does not run while no table theme was copied; after TableTheme.Copy it pastes the kept theme.
        [Fact]
        public void PasteTableTheme_RunsOnlyAfterATableThemeWasCopied()
        {
            var copy = new WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___.CopyTableThemeCommand();
            var paste = new WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___.PasteTableThemeCommand();
            var menu = new CommandContext(WelreLio.CommandSource.Menu);
            var styles = new TableStylesDouble();
            try
            {
                WelreLio.Desktop.Workspace.Tables = styles;
                Assert.False(paste.Run(menu));
                Assert.True(copy.Run(menu));
                Assert.True(paste.Run(menu));
                Assert.Equal(new[] { "Paste theme" }, styles.Calls);
            }
            finally
            {
                WelreLio.Desktop.Workspace.Tables = null;
            }
        }
    }
}
