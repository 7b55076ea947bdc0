using System.Linq;
using Xunit;
using WelreLio.___xx__x___x__xxx__xxx;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the selector buttons are Xwt buttons
    public class UiSelectorGroupAndColorBarTests
    {
        // A selector group starts with only the given button selected; clicking another selects it and returns every
        // other button of the group to normal, each showing the icon of its state.
        [Fact]
        public void SelectorGroup_ClickSelectsOneButtonAndResetsTheOthers()
        {
            var selected = SelectorButtonState.____x_x_____xxx_xxx_x_xx;
            var normal = SelectorButtonState.___x__x__x_xx_xx_xx;
            var group = new SelectorButtonGroup(3, 1);
            Assert.Equal(new[] { normal, selected, normal }, group.Buttons.Select(b => b.State));

            var selectedIcon = group.Buttons[1].Icon;
            var normalIcon = group.Buttons[0].Icon;
            Assert.NotSame(selectedIcon, normalIcon);

            group.Buttons[2].Click();
            Assert.Equal(new[] { normal, normal, selected }, group.Buttons.Select(b => b.State));
            Assert.Same(normalIcon, group.Buttons[1].Icon);
        }

        // The colour bar image outlines its bar in the colour that contrasts with the bar: black on a white bar,
        // white on a black one.
        [Theory]
        [InlineData(0xFFFFFFFFu, false)]
        [InlineData(0xFF000000u, true)]
        public void ColorBarImage_OutlinesTheBarInItsContrastingColour(uint argb, bool whiteOutline)
        {
            var image = new WelreLio._xxx__xxxxxx___xx____xx.ColorBarImage("icon", WelreLio.Graphics.ArgbColor.FromArgb(argb));
            var ctx = new Xwt.Drawing.Context();
            typeof(WelreLio._xxx__xxxxxx___xx____xx.ColorBarImage)
                .GetMethod("OnDraw", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(image, new object[] { ctx, new Xwt.Rectangle(0, 0, 24, 24) });
            Assert.Equal(whiteOutline ? Xwt.Drawing.Colors.White : Xwt.Drawing.Colors.Black, ctx.CurrentColor);
        }
    }
}
