// Stand-in for the graph renderer's pointer input, WelreLio.StageModel (part of the renderer the stage stand-in, Stage.cs,
// stands for; declared nowhere): the pointer event a stage's controller takes as its input (IStageController.HandleInput),
// its kinds and buttons. Only what its caller, 004 DrawingView.stage.cs (the macOS stage views' input handler), uses:
// an event's kind, button, start and current point, time and target, whether it is complete, and a copy of an event.
using System;
using CoreFx.System.Drawing;

namespace WelreLio.StageModel
{
    public class PointerEvent : WelreLio.Graphics.InputEvent
    {
        public PointerEvent()
        {
        }

        public PointerEvent(PointerEvent other)
        {
            Kind = other.Kind;
            Button = other.Button;
            StartTarget = other.StartTarget;
            StartTime = other.StartTime;
            StartPoint = other.StartPoint;
            CurrentTarget = other.CurrentTarget;
            CurrentTime = other.CurrentTime;
            CurrentPoint = other.CurrentPoint;
            IsComplete = other.IsComplete;
        }

        public EventKind Kind { get; set; }

        public MouseButton Button { get; set; }

        public object StartTarget { get; set; }

        public DateTime StartTime { get; set; }

        public PointF StartPoint { get; set; }

        public object CurrentTarget { get; set; }

        public DateTime CurrentTime { get; set; }

        public PointF CurrentPoint { get; set; }

        public bool IsComplete { get; set; }
    }

    public enum EventKind
    {
        Move,
        Leave,
        Drag,
        SecondaryDrag,
        CommandDrag,
        AlternateDrag,
        ShiftClick,
        Zoom,
        Scroll,
    }

    public enum MouseButton
    {
        None,
        Touchpad,
    }
}
