using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiChunkNearDialogTests
    {
        // A dialog of the program's own kind: its buttons set the answer and close it.
        class AskDialog : WelreLio.Dialogs.DialogBase
        {
            public AskDialog()
            {
                Content = new Xwt.Label("Proceed?");
                primaryButton = new Xwt.Button("OK");
                buttons.Add(new Xwt.Button("Not now"));
            }

            public void Answer(string answer)
            {
                result = answer;
                Close();
            }
        }

        // RunModal runs the dialog over its window until it is answered, hands back the answer and
        // gives the window back its input.
        [Fact]
        public void BaseDialog_ShowModal_ReturnsTheAnswerGivenWhileItRuns()
        {
            var parent = new Xwt.Window { Width = 800, Height = 600 };
            var dialog = new AskDialog();
            Xwt.Application.Invoke(() => {
                Assert.False(parent.Sensitive);
                dialog.Answer("later");
            });

            var answer = dialog.RunModal(parent);

            Assert.Equal("later", answer);
            Assert.True(parent.Sensitive);
        }

        // Buttons of one row get one width: the widest one's, and never less than 75.
        [Fact]
        public void BaseDialog_EqualizeWidths_GivesEveryButtonTheWidestWidth()
        {
            var narrow = new Xwt.Button("OK");
            var wide = new Xwt.Button("Import") { WidthRequest = 120 };

            WelreLio.Dialogs.DialogBase.MatchWidths(new Xwt.Widget[] { narrow, wide });

            Assert.Equal(120, narrow.WidthRequest);
            Assert.Equal(120, wide.WidthRequest);
        }
    }
}
