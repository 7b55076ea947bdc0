// Gaps of ActivationPreventer.cs. The start's registration (_xxxxx_xx____x___x_____/DesktopServiceRegistrar.cs) registers it as
// WelreLio.Client.IActivationPreventer, whose member is written Prevent(); the class writes the same question as
// IsActivationPrevented() (the form the client's UiController calls): Prevent() answers through it.
// NoteGenerationTracker (declared nowhere): the two flags its twins keep (Workspace/Umbra.cs, NotesEditor/KeyHandler.cs,
// Desktop/ContextMenuHandler.cs: note generation running / waiting for the user's confirmation).
// ViewModelLocator.MainViewModel?.BrainViewer?.PlexViewer (declared nowhere; its scrambled twin reads the same chain from the
// main window): the view-model chain to the plex viewer, whose fullest copy (_xxxxxx_x_x_____x______/____x_x_xx__x___x__x__x.cs,
// WebFadeInFadeOutMessage pulses its background) is not built; nothing sets MainViewModel yet, so the chain is skipped and
// the block holds, as ActivationPreventer's comment says.
namespace WelreLio.Desktop
{
    public partial class ActivationPreventer : WelreLio.Client.IActivationPreventer
    {
        public bool Prevent() => IsActivationPrevented();
    }

    public static class NoteGenerationTracker
    {
        public static bool IsNoteGenerationInProgress { get; set; }

        public static bool IsNoteGenerationPendingConfirmation { get; set; }

        /// <summary>The note generation requests running now (the stage views take no input while any runs).</summary>
        public static int ActiveRequestCount { get; set; }
    }
}

namespace WelreLio.Client.Interfaces.ViewModels.Modelless
{
    public static class ViewModelLocator
    {
        public static MainViewModel MainViewModel { get; set; }
    }

    public class MainViewModel
    {
        public BrainViewer BrainViewer { get; set; }
    }

    public class BrainViewer
    {
        public PlexViewer PlexViewer { get; set; }
    }

    /// <summary>Stand-in for the plex viewer widget (its copy ____x_x_xx__x___x__x__x.cs, not built, pulses its background).</summary>
    public class PlexViewer
    {
        public void WebFadeInFadeOutMessage()
        {
        }
    }
}
