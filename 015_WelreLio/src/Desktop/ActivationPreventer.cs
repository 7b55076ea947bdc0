/*
 * Blocks activation while note generation is running or awaiting confirmation.
 */
using WelreLio.Client.Interfaces.ViewModels.Modelless;

namespace WelreLio.Desktop
{
    public partial class ActivationPreventer : IActivationPreventer
    {
        public bool IsActivationPrevented()
        {
            if (NoteGenerationTracker.IsNoteGenerationInProgress ||
                NoteGenerationTracker.IsNoteGenerationPendingConfirmation)
            {
                // The null-conditional chain skips the message if any viewer level is missing, and
                // true is still returned.
                ViewModelLocator.MainViewModel?.BrainViewer?.PlexViewer?.WebFadeInFadeOutMessage();
                return true;
            }

            return false;
        }
    }
}
