using WelreLio.___xx_x_x_x_x__xx____x__;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreTextCipherTests
    {
        // A text encrypted with a pass phrase comes back whole, however long it is.
        [Fact]
        public void LongText_DecryptsWhole()
        {
            string text = new string('a', 5000) + "end";

            string encrypted = _x_x_xxxxxxxx___x_xxxxx._xx__xx_x___x__xx__xxx_x(text, "phrase");

            Assert.Equal(text, _x_x_xxxxxxxx___x_xxxxx._x__xx_x__x_xx_x_____x_x(encrypted, "phrase"));
        }
    }
}
