// Stand-in for the graph renderer's input as its WPF views give it (part of the renderer the stage stand-in,
// stubs/GraphStage/Stage.cs, stands for; declared nowhere): the input event a stage's controller takes
// (IStageController.HandleInput), its kinds and the part it falls on, a touch point, and the processor that turns touches
// into input events. Only what their caller, 013's WPF stage view (WindowsApp/Stage/WpfStageView.cs), uses. The touch
// processor follows the touches' centre as one primary drag, hit-tested on the view's model, and hands the latest event to
// the controller when flushed.
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Stage;

namespace WelreLio.Stage
{
    public class StageInput : WelreLio.Graphics.InputEvent
    {
        public StageInput()
        {
        }

        public StageInput(StageInput other)
        {
            EventType = other.EventType;
            Part = other.Part;
            StartHit = other.StartHit;
            StartTime = other.StartTime;
            StartLocation = other.StartLocation;
            Hit = other.Hit;
            Time = other.Time;
            Location = other.Location;
            IsComplete = other.IsComplete;
        }

        public StageEventFlags EventType { get; set; }

        public NotesStrokeOrStagePart Part { get; set; }

        public object StartHit { get; set; }

        public DateTime StartTime { get; set; }

        public PointF StartLocation { get; set; }

        public object Hit { get; set; }

        public DateTime Time { get; set; }

        public PointF Location { get; set; }

        public bool IsComplete { get; set; }
    }

    public enum StageEventFlags
    {
        NonInput,
        Hover,
        Primary,
        PrimaryControl,
        PrimaryAlt,
        PrimaryShift,
        Secondary,
        StageZoom,
        WallpaperMove,
    }

    public enum NotesStrokeOrStagePart
    {
        Stage,
    }

    public sealed class TouchLocation
    {
        public TouchLocation(double x, double y)
        {
            X = (float)x;
            Y = (float)y;
        }

        public float X { get; }

        public float Y { get; }
    }
}

namespace WelreLio.Notes.Interactions
{
    public sealed class InteractionsEventProcessor
    {
        private readonly StageViewModel model;
        private readonly WelreLio.Graphics.IStageController controller;
        private StageInput touchStart;
        private StageInput pending;

        public InteractionsEventProcessor(StageViewModel model, WelreLio.Graphics.IStageController controller)
        {
            this.model = model;
            this.controller = controller;
        }

        public void ProcessTouchDown(IReadOnlyList<TouchLocation> touches)
        {
            PointF centre = Centre(touches);
            DateTime now = DateTime.UtcNow;
            touchStart = new StageInput
            {
                EventType = StageEventFlags.Primary,
                Part = NotesStrokeOrStagePart.Stage,
                StartHit = model.HitTest(centre, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage),
                StartTime = now,
                StartLocation = centre,
            };
            pending = Next(centre, now, false);
        }

        public void ProcessTouchMove(IReadOnlyList<TouchLocation> touches)
        {
            if (touchStart != null)
                pending = Next(Centre(touches), DateTime.UtcNow, false);
        }

        public void ProcessTouchUp(IReadOnlyList<TouchLocation> touches)
        {
            if (touchStart == null)
                return;
            pending = Next(Centre(touches), DateTime.UtcNow, true);
            touchStart = null;
        }

        public void Flush()
        {
            if (pending == null)
                return;
            StageInput input = pending;
            pending = null;
            controller.HandleInput(input, false);
        }

        private StageInput Next(PointF location, DateTime time, bool complete)
        {
            return new StageInput(touchStart)
            {
                Location = location,
                Time = time,
                Hit = model.HitTest(location, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage),
                IsComplete = complete,
            };
        }

        private static PointF Centre(IReadOnlyList<TouchLocation> touches)
        {
            if (touches.Count == 0)
                return new PointF();
            float x = 0, y = 0;
            foreach (TouchLocation touch in touches)
            {
                x += touch.X;
                y += touch.Y;
            }
            return new PointF(x / touches.Count, y / touches.Count);
        }
    }
}
