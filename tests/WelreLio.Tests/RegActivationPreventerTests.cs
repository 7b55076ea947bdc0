using TinyIoC;
using Xunit;

namespace WelreLio.Tests
{
    public class RegActivationPreventerTests
    {
        // The start's registration line for the activation preventer (WelreLio.Client.IActivationPreventer ->
        // WelreLio.Desktop.ActivationPreventer, singleton): the resolved preventer blocks activation while a note is being
        // generated or waits for confirmation (no viewer chain is set: the fade is skipped, the block holds), and lets it
        // through otherwise.
        [Fact]
        public void Prevent_BlocksWhileNoteGenerationRunsOrAwaitsConfirmation()
        {
            TinyIoCContainer container = new TinyIoCContainer();
            container.Register<WelreLio.Client.IActivationPreventer, WelreLio.Desktop.ActivationPreventer>().AsSingleton();
            WelreLio.Client.IActivationPreventer preventer = container.Resolve<WelreLio.Client.IActivationPreventer>();
            try
            {
                Assert.False(preventer.Prevent());
                WelreLio.Desktop.NoteGenerationTracker.IsNoteGenerationInProgress = true;
                Assert.True(preventer.Prevent());
                WelreLio.Desktop.NoteGenerationTracker.IsNoteGenerationInProgress = false;
                WelreLio.Desktop.NoteGenerationTracker.IsNoteGenerationPendingConfirmation = true;
                Assert.True(preventer.Prevent());
            }
            finally
            {
                WelreLio.Desktop.NoteGenerationTracker.IsNoteGenerationInProgress = false;
                WelreLio.Desktop.NoteGenerationTracker.IsNoteGenerationPendingConfirmation = false;
            }
        }
    }
}
