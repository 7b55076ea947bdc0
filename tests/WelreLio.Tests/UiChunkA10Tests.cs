using System;
using System.Linq;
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
        class ExportOptionsProbe : WelreLio.Desktop.ExportOptionsDialog
        {
            public ExportOptionsProbe(bool useAlternateText) : base("Brain", useAlternateText)
            {
            }

            public Xwt.Button Ok => OkButton;
        }

        // The export options dialog enables its OK button only once both confirmations are checked, in either text mode.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExportOptionsDialog_OkOnlyOnceBothConfirmationsAreChecked(bool useAlternateText)
        {
            using (var dialog = new ExportOptionsProbe(useAlternateText))
            {
                var boxes = ((Xwt.VBox)dialog.Content).Children.OfType<Xwt.CheckBox>().ToList();
                Assert.Equal(2, boxes.Count);
                Assert.False(dialog.Ok.Sensitive);

                boxes[0].Active = true;
                Assert.False(dialog.Ok.Sensitive);
                boxes[1].Active = true;
                Assert.True(dialog.Ok.Sensitive);
                boxes[0].Active = false;
                Assert.False(dialog.Ok.Sensitive);
            }
        }
    }
}
