using System;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the conditions take the folder's main window (an Xwt window)
    public class UiChunkA10Tests
    {
        // The "BrainVisible" menu condition of _x_x_x_________xx_____x holds only for a window that shows a brain.
        [Fact]
        public void BrainVisibleCondition_HoldsOnlyForAWindowShowingABrain()
        {
            var condition = new WelreLio._x_x_x_________xx_____x._xxxx___xxxxx_x_x_xxxx();
            Assert.False(condition.___x___x__x_x_x_xxx__x_x(null));

            using (var window = new WelreLio._x_x_x_________xx_____x.__x_xx__xxxx_x___xxxx__())
            {
                Assert.False(condition.___x___x__x_x_x_xxx__x_x(window));
                window._x_xx__xx__x__x_x_xx_ = new object();
                Assert.True(condition.___x___x__x_x_x_xxx__x_x(window));
            }
        }
    }
}
