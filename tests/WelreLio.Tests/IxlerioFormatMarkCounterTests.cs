using Xunit;
using Counter = Ixlerio.___xxx________xx_xxx___._xxxx__________x_x___x;
using Kind = Ixlerio.___xxx________xx_xxx___._x___x_xxxxxxxx_xxx__x_;
using Mark = Ixlerio.___xxx________xx_xxx___._x___x_x_xxxxx______x_;

namespace WelreLio.Tests
{
    public class IxlerioFormatMarkCounterTests
    {
        // The editor counts format marks per kind: on adds one, off subtracts one, and a kind reads as on only
        // while its tally is above zero (an off before any on leaves -1, so the next on still reads as off).
        [Fact]
        public void FormatMarks_AKindIsOnOnlyWhileItsTallyIsPositive()
        {
            var counter = new Counter();
            counter._xxxxx___x____xx______xx(new Mark { __xx__xx__xxxxxxx_xxx_xx = Kind.______xxxxxxx_x__xxx_xxx, __xx_xxx__xx_xxx___x_x_x = false });
            counter._xxxxx___x____xx______xx(new Mark { __xx__xx__xxxxxxx_xxx_xx = Kind.______xxxxxxx_x__xxx_xxx, __xx_xxx__xx_xxx___x_x_x = true });
            Assert.False(counter.___x___xxx_x_xxxxx__x_x_(Kind.______xxxxxxx_x__xxx_xxx));

            counter._xxxxx___x____xx______xx(new Mark { __xx__xx__xxxxxxx_xxx_xx = Kind.______xxxxxxx_x__xxx_xxx, __xx_xxx__xx_xxx___x_x_x = true });
            Assert.True(counter.___x___xxx_x_xxxxx__x_x_(Kind.______xxxxxxx_x__xxx_xxx));
            Assert.False(counter.___x___xxx_x_xxxxx__x_x_(Kind._____x___xx____x___x_));

            counter.___xxx____xxx_x_xx__x();
            Assert.False(counter.___x___xxx_x_xxxxx__x_x_(Kind.______xxxxxxx_x__xxx_xxx));
        }
    }
}
