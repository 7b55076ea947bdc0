using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiDialogPlacementTests
    {
        // A dialog shown beside its window is centred on that window, by the larger of its own and its
        // content's size.
        [Fact]
        public void DialogBase_ShowModeless_CentresTheDialogOnItsParent()
        {
            var parent = new Xwt.Window { Location = new Xwt.Point(100, 100), Width = 800, Height = 600 };
            var dialog = new WelreLio.Dialogs.DialogBase { Content = new Xwt.Label("text"), Width = 200, Height = 100 };

            dialog.ShowModeless(parent);

            Assert.Equal(new Xwt.Point(400, 350), dialog.Location);
            Assert.Same(dialog.Content, ((Xwt.Window)dialog).Content);
        }

        // A dialog asked for while its window is minimised brings that window back first.
        [Fact]
        public void DialogBase_ShowModeless_RestoresAMinimisedParent()
        {
            var parent = new Xwt.Window { Width = 800, Height = 600 };
            parent.WindowState = Xwt.WindowState.Minimized;
            var dialog = new WelreLio.Dialogs.DialogBase { Content = new Xwt.Label("text") };

            dialog.ShowModeless(parent);

            Assert.Equal(Xwt.WindowState.Normal, parent.WindowState);
        }
    }
}
