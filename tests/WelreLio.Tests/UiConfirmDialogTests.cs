using System.Linq;
using WelreLio.Desktop.Dialogs;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiConfirmDialogTests
    {
        // The sharing window asks with a ConfirmDialog: Run shows it modally and answers the label of the
        // button the user pressed.
        [Fact]
        public void ConfirmDialog_Run_AnswersThePressedButton()
        {
            var dialog = new ConfirmDialog { Content = new Xwt.Label("Commit the changes?"), CanClose = true };
            dialog.SetButtons("OK", new[] { "Cancel" });
            Xwt.Application.Invoke(() => FindButton(dialog, "Cancel").Click());

            Assert.Equal("Cancel", dialog.Run(null));
            Assert.False(dialog.Visible);
        }

        // A ConfirmDialog refuses to close, even from its own buttons, until CanClose is set.
        [Fact]
        public void ConfirmDialog_StaysOpenUntilItMayClose()
        {
            var dialog = new ConfirmDialog { Content = new Xwt.Label("Commit the changes?") };
            dialog.SetButtons("OK", new[] { "Cancel" });
            dialog.ShowModeless(null);

            FindButton(dialog, "Cancel").Click();
            Assert.True(dialog.Visible);

            dialog.CanClose = true;
            FindButton(dialog, "Cancel").Click();
            Assert.False(dialog.Visible);
        }

        static Xwt.Button FindButton(Xwt.Window window, string label) => Find(window.Content, label);

        static Xwt.Button Find(Xwt.Widget widget, string label)
        {
            if (widget is Xwt.Button button && button.Label == label)
                return button;
            if (widget is Xwt.Box box)
                return box.Children.Select(child => Find(child, label)).FirstOrDefault(found => found != null);
            return null;
        }
    }
}
