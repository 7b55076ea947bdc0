using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    // Jobs of 015, run through their own classes.
    [Collection("Xwt application")] // the dialogs are Xwt windows
    public class UiTableAttributesUrlAndThoughtFocusedTests
    {
        private sealed class TableStylesDouble : WelreLio.Desktop.TableStylesController
        {
            public readonly List<string> Calls = new List<string>();
            public override void ClearAttributes() => Calls.Add("Clear");
            public override string Export() => "styles";
            public override void ImportStyles(string styles) => Calls.Add("Import " + styles);
            public override void CopyTheme() => throw new System.NotSupportedException();
            public override object GetCopiedTheme() => throw new System.NotSupportedException();
            public override void PasteTheme() => throw new System.NotSupportedException();
        }

        // TableTheme.ClearAttributes clears the table styles of the notes in front when started from a menu; with no
        // notes in front, or from no source, it does not run.
        [Fact]
        public void ClearTableAttributes_ClearsTheStylesInFrontFromAMenu()
        {
            var command = new WelreLio.Desktop.Options.ClearTableAttributes();
            var menu = new CommandContext(WelreLio.CommandSource.Menu);
            var styles = new TableStylesDouble();
            try
            {
                WelreLio.Desktop.Workspace.Tables = null;
                Assert.False(command.Run(menu));
                WelreLio.Desktop.Workspace.Tables = styles;
                Assert.False(command.Run(new CommandContext()));
                Assert.True(command.Run(menu));
                Assert.Equal(new[] { "Clear" }, styles.Calls);
            }
            finally
            {
                WelreLio.Desktop.Workspace.Tables = null;
            }
        }
    
        // A link typed for an attachment is made an address: a full address stays as typed, a bare host name gets
        // a prefix (and so becomes an address).
        [Fact]
        public void AttachmentCommandBase_NormalizeUrl_KeepsAnAddressAndPrefixesABareHost()
        {
            Assert.Equal("https://example.com/page", WelreLio.Desktop.Commands.AttachmentCommandBase.NormalizeUrl("https://example.com/page"));
            var normalized = WelreLio.Desktop.Commands.AttachmentCommandBase.NormalizeUrl("www.example.com");
            Assert.EndsWith("www.example.com", normalized);
            Assert.True(normalized.Length > "www.example.com".Length);
        }
    
        // The "ThoughtFocused" menu condition holds while the shown brain's user has a
        // thought focused; a focused link alone does not make it hold (that is "LinkFocused").
        [Fact]
        public void ThoughtFocusedCondition_HoldsWhileAThoughtIsFocused()
        {
            var thought = new WelreLio.MenuEnablements.ThoughtFocusedMenuEnablementEvaluator();
            var link = new WelreLio.MenuEnablements.LinksFieldFocusedMenuEnablementEvaluator();
            var ht = new WelreLio.WelreLioContext.HtContext();
            var context = new WelreLio.WelreLioContext
            {
                Brain = new WelreLio.WelreLioContext.BrainContext { ActiveUser = new WelreLio.WelreLioContext.UserContext { ActiveHt = ht } }
            };
            Assert.False(thought.Accepts(new WelreLio.WelreLioContext()));
            ht.ActiveLink = new object();
            Assert.False(thought.Accepts(context));
            Assert.True(link.Accepts(context));
            ht.ActiveThought = new object();
            Assert.True(thought.Accepts(context));
        }
    }
}
