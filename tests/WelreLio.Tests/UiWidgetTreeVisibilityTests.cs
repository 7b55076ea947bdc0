using WelreLio.Ui;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiWidgetTreeVisibilityTests
    {
        // A widget counts as visible in the tree only while it and every parent up to a shown window are visible.
        [Fact]
        public void IsVisibleInTree_NeedsEveryParentVisibleUpToAShownWindow()
        {
            var window = new Xwt.Window();
            var box = new Xwt.VBox();
            var label = new Xwt.Label("text");
            box.PackStart(label);
            window.Content = box;
            Assert.False(label.IsVisibleInTree());

            window.Show();
            Assert.True(label.IsVisibleInTree());

            box.Visible = false;
            Assert.False(label.IsVisibleInTree());
            window.Close();
        }
    }
}
