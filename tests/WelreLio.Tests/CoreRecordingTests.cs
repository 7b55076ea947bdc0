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

        // An undo step records each do and undo line with its action and the argument's type, tells data actions from
        // attachment actions, and merging another step appends that step's lines to its own.
        [Fact]
        public void UndoStep_Merge_AppendsTheOtherStepsLines()
        {
            var thought = new WelreLio.Core.Model.Thought { Id = System.Guid.NewGuid(), Name = "idea" };
            var first = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_.UndoStep("rename");
            first.AddDoLine(thought, WelreLio.Core.Model.ChangeOperation.Update);
            first.AddUndoLine(thought, WelreLio.Core.Model.ChangeOperation.Update, "old name");

            var second = new WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_.UndoStep("trash");
            second.AddDoLine(thought, WelreLio.Core.Model.ChangeOperation.MoveAttachmentToTrash);

            first.Merge(second);

            var lines = first.DoLines.ToList();
            Assert.Equal(2, lines.Count);
            Assert.True(lines[0].IsDataAction);
            Assert.True(lines[1].IsAttachmentAction);
            Assert.False(lines[1].IsDataAction);
            Assert.Equal(typeof(WelreLio.Core.Model.Thought), lines[0].ArgumentType);
            Assert.Equal("old name", first.UndoLines.Single().Value);
        }
    }
}
