using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // an Xwt window
    public class UiBusyNoticeWindowTests
    {
        // The undecorated notice window of __x_x__xxx_x_______xxx_ shows its message above a spinner while a job
        // runs, and gets its decoration back as it closes.
        [Fact]
        public void BusyNotice_ShowsMessageAndSpinner_AndIsDecoratedAgainOnClose()
        {
            var window = new WelreLio.__x_x__xxx_x_______xxx_.BusyNoticeWindow("Saving");
            Assert.False(window.Decorated);

            var box = Assert.IsType<Xwt.VBox>(window.Content);
            var children = box.Children.ToList();
            Assert.Equal("Saving", Assert.IsAssignableFrom<Xwt.Label>(children[0]).Text);
            Assert.IsType<WelreLio.Widgets.BusySpinner>(children[1]);

            window.Close();
            Assert.True(window.Decorated);
        }
    }
}
