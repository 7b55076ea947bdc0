using Xunit;

namespace WelreLio.Tests
{
    public class UiChunkNearDialogTests
    {
        // A dialog of the program's own kind: its buttons set the answer and close it.
        class AskDialog : WelreLio.Dialogs.BaseDialog
        {
            public AskDialog()
            {
                Content = new Xwt.Label("Proceed?");
                DefaultButton = new Xwt.Button("OK");
                ActionButtons.Add(new Xwt.Button("Not now"));
            }

            public void Answer(string answer)
            {
                Result = answer;
                Close();
            }
        }

        // ShowModal runs the dialog over its window until it is answered, hands back the answer and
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

            var answer = dialog.ShowModal(parent);

            Assert.Equal("later", answer);
            Assert.True(parent.Sensitive);
        }

        // Buttons of one row get one width: the widest one's, and never less than 75.
        [Fact]
        public void BaseDialog_EqualizeWidths_GivesEveryButtonTheWidestWidth()
        {
            var narrow = new Xwt.Button("OK");
            var wide = new Xwt.Button("Import") { WidthRequest = 120 };

            WelreLio.Dialogs.BaseDialog.EqualizeWidths(new Xwt.Widget[] { narrow, wide });

            Assert.Equal(120, narrow.WidthRequest);
            Assert.Equal(120, wide.WidthRequest);
        }
    }
}
