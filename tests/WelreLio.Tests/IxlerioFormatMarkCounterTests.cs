using Xunit;
using Counter = Ixlerio.__xxxx__xx__x_xxxxxx___.FormatMarkCounter;
using Kind = Ixlerio.__xxxx__xx__x_xxxxxx___.FormatMarkKind;
using Mark = Ixlerio.__xxxx__xx__x_xxxxxx___.FormatMark;

namespace WelreLio.Tests
{
    public class IxlerioFormatMarkCounterTests
    {
        // The editor counts format marks per kind (the open-count table all its copies share): on adds one, off
        // subtracts one, and a kind reads as on only while its tally is above zero (an off before any on leaves -1,
        // so the next on still reads as off).
        [Fact]
        public void FormatMarks_AKindIsOnOnlyWhileItsTallyIsPositive()
        {
            var counter = new Counter();
            counter.Apply(new Mark { Kind = Kind._______xx__xx_____x_x__x, IsOn = false });
            counter.Apply(new Mark { Kind = Kind._______xx__xx_____x_x__x, IsOn = true });
            Assert.False(counter.IsActive(Kind._______xx__xx_____x_x__x));

            counter.Apply(new Mark { Kind = Kind._______xx__xx_____x_x__x, IsOn = true });
            Assert.True(counter.IsActive(Kind._______xx__xx_____x_x__x));
            Assert.False(counter.IsActive(Kind.______x___x___xxxxxxxxx));

            counter.Clear();
            Assert.False(counter.IsActive(Kind._______xx__xx_____x_x__x));
        }
    }
}
