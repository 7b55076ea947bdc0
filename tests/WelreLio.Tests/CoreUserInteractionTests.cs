using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreUserInteractionTests
    {
        // Asking the user a question raises it with its answers to whoever shows it, and returns the answer picked.
        [Fact]
        public void AskQuestion_ReturnsTheAnswerTheListenerPicks()
        {
            var service = new UserInteractionService();
            string[] offered = null;
            service.QuestionRequested += (sender, e) => { offered = e.Buttons; e.Answer = e.Buttons[1]; };

            string answer = service.AskQuestion("Delete", "Delete the thought?", "Keep", "Delete");

            Assert.Equal(new[] { "Keep", "Delete" }, offered);
            Assert.Equal("Delete", answer);
        }
    }
}
