using System.Linq;
using WelreLio._x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx;
using WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreRecordingTests
    {
        // Merging one recording's accumulated results into another keeps both sides' entries and records, and a flag
        // set on either side stays set.
        [Fact]
        public void ResultAccumulator_Merge_KeepsBothSidesAndTheirFlags()
        {
            var target = new ResultAccumulator();
            target.AddEntry(new ___xxx__x__x____xxxxxx_x());
            target.SetFirstFlag();

            var other = new ResultAccumulator();
            other.AddEntry(new ___xxx__x__x____xxxxxx_x());
            other.AddSecondRecord(new ____x_x__xxx__xxx___x_x());
            other.SetSixthFlag();

            target.Merge(other);

            Assert.Equal(2, target.Entries.Count());
            Assert.Single(target.SecondRecords);
            Assert.Empty(target.FirstRecords);
            Assert.True(target.FirstFlag);
            Assert.True(target.SixthFlag);
            Assert.False(target.SecondFlag);
        }
    }
}
