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
    }
}
