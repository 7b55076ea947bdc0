/*
 * Blocks activation while note generation runs or awaits confirmation, and shows the sidebar's
 * generation panel if it exists.
 */
using WelreLio.Data;

namespace WelreLio.Desktop;

public class NoteGenerationActivationPreventer : IActivationPreventer
{
    public bool ShouldPreventActivation()
    {
        if (NoteGenerator.IsNoteGenerationInProgress ||
            NoteGenerator.IsNoteGenerationPendingConfirmation)
        {
			App.MainWindow?.Sidebar?.GenerationPanel?.Present();

            return true;
        }

        return false;
    }
}
