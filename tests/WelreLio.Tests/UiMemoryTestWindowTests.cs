using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the window shows itself and queues its status timer on the Xwt stand-in's loop
    public class UiMemoryTestWindowTests
    {
        // The memory test window of _xxxx__x_xxx_x_x_x___x__: its nest button fills the test area with one chain of 100
        // boxes nested in each other, and its collect button empties the test area again.
        [Fact]
        public void MemoryTestWindow_NestButtonBuildsAHundredNestedBoxes_CollectClearsThem()
        {
            var window = new WelreLio._xxxx__x_xxx_x_x_x___x__.MemoryTestWindow();
            try
            {
                var parts = ((Xwt.VBox)window.Content).Children.ToList();
                var collect = (WelreLio.___xxxxx___x____x_______.CustomButton)parts[2];
                var nest = (WelreLio.___xxxxx___x____x_______.CustomButton)parts[3];
                var testArea = (Xwt.HBox)parts[parts.Count - 1];

                nest.PerformClick();

                int depth = 0;
                Xwt.Box box = testArea;
                while (box.Children.Any())
                {
                    box = (Xwt.Box)box.Children.Single();
                    depth++;
                }
                Assert.Equal(100, depth);

                collect.PerformClick();
                Assert.Empty(testArea.Children);
            }
            finally
            {
                window.Dispose();
            }
        }
    }
}
