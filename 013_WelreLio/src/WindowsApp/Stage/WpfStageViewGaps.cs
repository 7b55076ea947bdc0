// Gap: what the WPF stage view (WpfStageView.cs beside this file, made by the desktop utilities' GetNativeStageWrapper) calls
// and no file declares under these names.
// - Its controller calls are the built contract's (014 Graphics/GraphicsContracts.cs IStageController) under other names, as the
//   macOS stage views' are (004 Gaps/StageInputHandlerGaps.cs): ForcedRenderHandler is RedrawRequested, ProcessInput is
//   HandleInput (the renderer's StageInput is an InputEvent), IsRenderPending (asked on each render tick) is IsAnimating, and the
//   controller's call on each paint (DrawOverlays) and on a size change (InvalidateLayout) is Step, which advances the stage one
//   frame at its size. Its view model is the renderer's model of the controller's stage (stand-in stubs/GraphStageWpf).
// - IStageView (015 Design) asks it to process pending animations: as the macOS views do, the drawing is left to the frame tick,
//   which here paints on the next WPF render tick.
// - The note generation's state is the built NoteGenerationTracker (015 Desktop/ActivationPreventerGaps.cs), which its twins
//   keep under other names; a modal window is open while WPF's dispatcher runs one on this thread.
// - Written from the view's calls (declared nowhere): the notes windows' state it reads (the floating note window, the focused
//   note with the stage controller of its view, the confirmation of a generated note waiting for the user) and the note view.
global using NoteGenerationState = WelreLio.Desktop.NoteGenerationTracker;
using System;
using WelreLio.Stage;

namespace WelreLio.WindowsApp.Stage
{
    internal static class StageControllerNames
    {
        extension(IStageController controller)
        {
            public Action ForcedRenderHandler
            {
                get => controller.RedrawRequested;
                set => controller.RedrawRequested = value;
            }

            public StageViewModel GetViewModel() => new StageViewModel((WelreLio.Graphics.Stage)controller.GetSurface());

            public void ProcessInput(StageInput input, bool handled) => controller.HandleInput(input, handled);

            public bool IsRenderPending() => controller.IsAnimating();

            public void DrawOverlays() => controller.Step();

            public void InvalidateLayout() => controller.Step();
        }
    }

    internal sealed partial class WpfStageView
    {
        public void ProcessPendingAnimationsIfAny()
        {
            _forceRenderOnTick = true;
        }
    }

    internal static class ModalState
    {
        public static bool IsModalOpen => System.Windows.Interop.ComponentDispatcher.IsThreadModal;
    }
}

namespace WelreLio.Notes
{
    public static class NoteWindows
    {
        public static Xwt.Window FloatingNoteWindow { get; set; }

        public static NoteView FocusedNote { get; set; }

        public static class Generation
        {
            public static GeneratedNote PendingResult { get; set; }
        }
    }

    public class NoteView
    {
        public IStageController StageController { get; set; }
    }

    public class GeneratedNote
    {
        public GeneratedNoteConfirmation Confirmation { get; set; }
    }

    /// <summary>The window asking the user to keep or discard a generated note; dismissing it closes it.</summary>
    public class GeneratedNoteConfirmation : Xwt.Window
    {
        public void Dismiss() => Close();
    }
}
