using System.Linq;
using Xunit;
using WelreLio.___xx__x___x__xxx__xxx;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the selector buttons are Xwt buttons
    public class UiChunkCD9SelectorButtonTests
    {
        // A selector group starts with only the given button selected; clicking another selects it and returns every
        // other button of the group to normal, each showing the icon of its state.
        [Fact]
        public void SelectorGroup_ClickSelectsOneButtonAndResetsTheOthers()
        {
            var selected = _xx_xx_xx_xx__xx_xx_x_x_.____x_x_____xxx_xxx_x_xx;
            var normal = _xx_xx_xx_xx__xx_xx_x_x_.___x__x__x_xx_xx_xx;
            var group = new SelectorButtonGroup(3, 1);
            Assert.Equal(new[] { normal, selected, normal }, group.Buttons.Select(b => b.State));

            var selectedIcon = group.Buttons[1].Icon;
            var normalIcon = group.Buttons[0].Icon;
            Assert.NotSame(selectedIcon, normalIcon);

            group.Buttons[2].Click();
            Assert.Equal(new[] { normal, normal, selected }, group.Buttons.Select(b => b.State));
            Assert.Same(normalIcon, group.Buttons[1].Icon);
        }
    }
}
