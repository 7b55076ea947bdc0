using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiChunkB3cDialogWindowTests
    {
        // A DialogWindow (the base of the mod, tag and task dialogs) shows the cancel button it adds beside its default
        // button; pressing it closes the modal dialog without running the default action.
        [Fact]
        public void DialogWindow_CancelButtonClosesTheModalDialog()
        {
            var dialog = new WelreLio.Dialogs.DialogWindow { Content = new Xwt.Label("Rename the brain?") };
            int saved = 0;
            dialog.SetDefaultButton("Save", () => saved++);
            dialog.AddCancelButton();
            Xwt.Application.Invoke(() => Buttons(((Xwt.Window)dialog).Content).Single(button => button.Label != "Save").Click());

            dialog.RunModal(null);

            Assert.False(dialog.Visible);
            Assert.Equal(0, saved);
        }

        static System.Collections.Generic.IEnumerable<Xwt.Button> Buttons(Xwt.Widget widget)
        {
            if (widget is Xwt.Button button)
                return new[] { button };
            if (widget is Xwt.Box box)
                return box.Children.SelectMany(Buttons);
            return Enumerable.Empty<Xwt.Button>();
        }
    }
}
