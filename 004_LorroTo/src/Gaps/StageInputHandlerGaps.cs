// Gap: what the macOS stage views' input handler (DrawingView.stage.cs StageInputHandler, made by StageView.cs and
// StageGLView.cs) calls and no file declares under these names.
// Its layout is the controller's stage, the graph renderer's Stage (stand-in stubs/GraphStage), which the built
// controller contract (014 Graphics/GraphicsContracts.cs IStageController) hands out as its surface; its points are the
// PointF of the views' conversions (MacPointExtensions.ToPointF/ToCGPoint). Its controller calls are the contract's
// members under other names: CreateLayout is GetSurface, HandlePointerEvent is HandleInput (the renderer's PointerEvent
// is an InputEvent), NeedsRedraw (asked on each frame tick) is IsAnimating, PrepareFrame (before each paint) is Step, which
// advances the stage one frame. The contract has no size or pointer-tracking member: a size change is one more step at the
// new size (the layout already holds it), and a controller tracks the pointer while its stage is shown in a view.
// StageState.IsModalActive: whether AppKit runs a modal window, in which case the handler sends leaves only.
// UserActivity.NoteActivity: the time of the user's last pointer activity, noted on each move over a stage.
global using StageLayout = WelreLio.Graphics.Stage;
global using StagePoint = CoreFx.System.Drawing.PointF;
using System;
using AppKit;
using WelreLio.StageModel;

namespace LorroTo
{
    static class StageControllerInput
    {
        public static StageLayout CreateLayout(this IStageController controller)
        {
            return (StageLayout)controller.GetSurface();
        }

        public static void HandlePointerEvent(this IStageController controller, PointerEvent pointerEvent, bool handled)
        {
            controller.HandleInput(pointerEvent, handled);
        }

        public static bool NeedsRedraw(this IStageController controller)
        {
            return controller.IsAnimating();
        }

        public static void PrepareFrame(this IStageController controller)
        {
            controller.Step();
        }

        public static void OnSizeChanged(this IStageController controller)
        {
            controller.Step();
        }

        public static bool IsTrackingPointer(this IStageController controller)
        {
            return controller.CreateLayout().HostView != null;
        }
    }

    static class StageState
    {
        public static bool IsModalActive => NSApplication.SharedApplication?.ModalWindow != null;
    }
}

namespace WelreLio.StageTelemetry
{
    public static class UserActivity
    {
        public static DateTime LastActivity { get; private set; }

        public static void NoteActivity()
        {
            LastActivity = DateTime.UtcNow;
        }
    }
}
