using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the conditions take the folder's main window (an Xwt window)
    public class UiChunkCD5Tests
    {
        // The "BrainVisible" menu condition of chunk C holds only for a window that shows a brain.
        [Fact]
        public void BrainVisibleCondition_HoldsOnlyForAWindowShowingABrain()
        {
            var condition = new WelreLio._x_x__xxx_x____xxx_x_xx._x_xx___xxx__x____xx_xx_();
            Assert.False(condition.___x_x___x_xxxx_x_x_x_x_(null));

            using (var window = new WelreLio._x_x__xxx_x____xxx_x_xx.__x___x_x__xxxx_xx_x___x())
            {
                Assert.False(condition.___x_x___x_xxxx_x_x_x_x_(window));
                window.__xx_x_xxx__x_x_x_x__xx_ = new WelreLioContext.BrainContext();
                Assert.True(condition.___x_x___x_xxxx_x_x_x_x_(window));
            }
        }
    }
}
