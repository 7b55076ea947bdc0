using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiDialogButtonWidthAndModalTests
    {
        // The dialogs give all their buttons one width: the widest button's, and at least 75.
        [Fact]
        public void DialogBase_MatchWidths_GivesEveryButtonTheWidestWidthAndAtLeast75()
        {
            var small = new Xwt.Button("OK");
            var wide = new Xwt.Button("OK") { WidthRequest = 120 };
            WelreLio.Dialogs.DialogBase.MatchWidths(new Xwt.Widget[] { small, wide });
            Assert.Equal(120, small.WidthRequest);
            Assert.Equal(120, wide.WidthRequest);

            var a = new Xwt.Button("A");
            var b = new Xwt.Button("B");
            WelreLio.Dialogs.DialogBase.MatchWidths(new Xwt.Widget[] { a, b });
            Assert.Equal(75, a.WidthRequest);
            Assert.Equal(75, b.WidthRequest);
        }

        // A dialog run modally without a parent shows in the task bar; unanswered it gives no result.
        [Fact]
        public void DialogBase_RunModal_WithoutParentAndUnanswered_ReturnsNoResult()
        {
            var dialog = new WelreLio.Dialogs.DialogBase { Content = new Xwt.Label("text") };
            string result = dialog.RunModal(null);
            Assert.Null(result);
            Assert.True(dialog.ShowInTaskbar);
        }
    }
}
