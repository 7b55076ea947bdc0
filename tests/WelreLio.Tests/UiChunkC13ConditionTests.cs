using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the conditions take the folder's main window (an Xwt window)
    public class UiChunkC13ConditionTests
    {
        // "LinkFocused" of chunk C holds only while the window shows a brain whose active user's view has a link in focus.
        [Fact]
        public void LinkFocusedCondition_HoldsOnlyForAFocusedLink()
        {
            var condition = new WelreLio.__x_x__xxx_x_______xxx_.__x_x______x_xx_xx_xx___();
            using (var window = new WelreLio.__x_x__xxx_x_______xxx_.___x__xx_x____x___x_xxx_())
            {
                Assert.False(condition.___x_x___xxxxxxx_x__x__x(window));

                var view = new WelreLioContext.HtContext();
                window.__x__x_xx____xxx__x_x_xx = new WelreLioContext.BrainContext { ActiveUser = new WelreLioContext.UserContext { ActiveHt = view } };
                Assert.False(condition.___x_x___xxxxxxx_x__x__x(window));

                view.ActiveLink = new object();
                Assert.True(condition.___x_x___xxxxxxx_x__x__x(window));
            }
        }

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
