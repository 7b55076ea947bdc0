/*
 * Turns AppKit mouse, trackpad and scroll input on a Skia-backed view into PointerEvent objects
 * for an IStageController, and renders that controller's StageLayout into the view. Direct AppKit
 * callbacks build their events right away. A frame timer polls the cursor at a throttled rate to
 * produce hover moves, held-button drags and exit/leave events. Button presses are kept in a
 * two-slot array so that later drags and the release reuse the press's start point, time and
 * target. Every event passes through Dispatch, which sends a single Leave instead when the window
 * isn't key or a modal is up, and records the last event and exit state that the hover logic
 * shares.
 */
using System;
using CoreGraphics;
using AppKit;
using Foundation;
using SkiaSharp.Views.Mac;
using CoreFx.System.Drawing;
using WelreLio.StageContracts;
using WelreLio.StageModel;

namespace LorroTo
{
    /// <summary>
    /// Keeps the pointer state that AppKit callbacks and frame timer ticks share, for a single view
    /// and its controller.
    /// </summary>
    class StageInputHandler
    {
        #region variables

        private readonly IStageView _stageView;
        private const float ScaleStep = 1.5F;

        /// <summary>
        /// Set by a press or drag, and cleared by a release or a plain mouse-down; while it is set,
        /// polling produces drags instead of moves.
        /// </summary>
        private bool _buttonDown;
        /// <summary>
        /// Time of the latest press, drag or release; polling waits ButtonHoldSeconds after it
        /// before producing a drag, so real AppKit drag events take precedence.
        /// </summary>
        private DateTime _lastButtonTime;

        /// <summary>
        /// Slot 0 holds the primary press and slot 1 the secondary one; null means no press is
        /// outstanding in that slot.
        /// </summary>
        private PointerEvent[] _buttonEvents;
        private const float ButtonHoldSeconds = 0.5F;
        private NSTrackingArea _trackingArea;

        private PointerEvent _lastEvent;
        /// <summary>
        /// Target under the cursor as last reported to the controller; a completed Move addressed
        /// to it is sent when the pointer moves off it.
        /// </summary>
        private object _hoverTarget;
        /// <summary>
        /// Stops SendExit from repeating; Dispatch clears it when any event other than a completed
        /// Move goes through.
        /// </summary>
        private bool _exitSent;

        private DateTime _lastTick = DateTime.UtcNow;
        /// <summary>
        /// Polling runs at most about 15 times a second, one interval being about 66.7 ms, however
        /// often the frame timer fires.
        /// </summary>
        private TimeSpan _tickInterval = TimeSpan.FromSeconds(1.0 / 15);

        #endregion

        #region properties

        /// <summary>
        /// The stage view is taken to be the NSView itself, so the cast fails for any other
        /// implementation.
        /// </summary>
        NSView View
        { get { return (NSView)_stageView; } }

        private IStageController Controller { get; set; }
        private StageLayout Layout { get; set; }

        #endregion

        internal StageInputHandler(IStageView stageView, IStageController controller)
        {
            _stageView = stageView;

            _buttonEvents = new PointerEvent[2];

            this.Controller = controller;

            // The layout must exist before the view is sized, because SetSize below and every
            // later Render call use it.
            this.Layout = Controller.CreateLayout();
            this.Layout.HostView = View;
            // The controller calls back through this to request a repaint.
            this.Controller.RedrawRequested = RequestRedraw;

            // Frame and bounds are reset to the current bounds size, so the layout starts with the
            // same width and height that Render compares against.
            View.SetFrameSize(new CGSize(
                View.Bounds.Width, 
                View.Bounds.Height));
            View.SetBoundsSize(
                new CGSize(View.Bounds.Width, 
                View.Bounds.Height));

            float width = (float)View.Bounds.Width;
            float height = (float)View.Bounds.Height;
            Layout.SetSize(width, height);

            View.NeedsDisplay = true;
            View.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            View.WantsLayer = true;

            // OnFrameTick is driven from here, and it is what polls the pointer and checks for
            // pending redraws.
            FrameTimer.Register(new EventHandler(OnFrameTick), stageView);

            // layout tracking area
            CreateTrackingArea();
        }

        /// <summary>
        /// Needs the view to be in a window, since the canvas is scaled by the window's backing
        /// scale factor.
        /// </summary>
        internal void Render(SkiaSharp.SKSurface surface)
        {
            // bounds changed?
            float width = (float)View.Bounds.Width;
            float height = (float)View.Bounds.Height;

            // A size change replaces the per-frame preparation: the controller gets OnSizeChanged
            // instead of PrepareFrame, so layout is redone only when the bounds actually changed.
            if (Layout.Width != width ||
                Layout.Height != height)
            {
                Layout.SetSize(width, height);
                Controller.OnSizeChanged();
            }
            else
                Controller.PrepareFrame();

            // scale bitmap
            surface.Canvas.Scale((float)View.Window.BackingScaleFactor);

            // After the canvas scale, layout coordinates are in points; with a backing scale of 2,
            // a 300-point-wide layout fills 600 surface pixels.
            Layout.Painter.Paint(surface);
            Layout.EndFrame();
        }

        internal void UpdateScale()
        {
            Layout.Scale = (float)View.Window.BackingScaleFactor;
        }

        /// <summary>
        /// Runs on every frame timer tick; pointer polling is throttled but the redraw check is
        /// not.
        /// </summary>
        private void OnFrameTick(object sender, EventArgs args)
        {
            if (DateTime.UtcNow - _lastTick > _tickInterval)
            {
                PollPointer();
                _lastTick = DateTime.UtcNow;
            }

            if (Controller.NeedsRedraw())
                View.NeedsDisplay = true;
        }

        /// <summary>
        /// Marshals to the main thread so that a call from another thread still sets NeedsDisplay
        /// where AppKit requires it.
        /// </summary>
        private void RequestRedraw()
        {

            View.InvokeOnMainThread(() =>
            {
                View.NeedsDisplay = true;
            });
        }

        /// <summary>
        /// A tracking area keeps the rectangle it was created with, so after a resize the old one
        /// is removed and a new one is built from the current bounds.
        /// </summary>
        internal void ResetTrackingArea()
        {
            View.RemoveTrackingArea(_trackingArea);
            CreateTrackingArea();
        }

        private void CreateTrackingArea()
        {
            _trackingArea = new NSTrackingArea(
                View.Bounds,
                NSTrackingAreaOptions.MouseMoved |
                NSTrackingAreaOptions.ActiveInActiveApp,
                View, null);
            View.AddTrackingArea(_trackingArea);
        }

        /// <summary>
        /// Sends one Leave with no target or point; a second call is ignored until some other event
        /// replaces _lastEvent.
        /// </summary>
        private void SendLeave()
        {
            if (_lastEvent != null &&
                _lastEvent.Kind == EventKind.Leave)
                return;

            var leave = new PointerEvent()
            {
                Kind = EventKind.Leave,
            };
            DateTime now = DateTime.UtcNow;
            leave.StartTime = leave.CurrentTime = now;
            
            Controller.HandlePointerEvent(leave, false);
            
            _lastEvent = leave;
        }

        /// <summary>
        /// When a window is present and not key, or a modal is active, the event is dropped and a
        /// Leave is sent in its place.
        /// </summary>
        private void Dispatch(PointerEvent pointerEvent)
        {
            // The && binds tighter than ||, so a view with no window is still blocked when a modal
            // is active.
            if (View.Window != null && !View.Window.IsKeyWindow ||
                StageState.IsModalActive)
            {
                SendLeave();
                return;
            }

            Controller.HandlePointerEvent(pointerEvent, false);

            // Only a completed Move, which is how exit and hover-change events are built, keeps
            // the exit flag set; any other event means the pointer is live again.
            if (pointerEvent.Kind != EventKind.Move || !pointerEvent.IsComplete)
            {
                _exitSent = false;
            }

            _lastEvent = pointerEvent;
        }

        /// <summary>
        /// Picks one of three outcomes from the current cursor: exit and leave when it is outside
        /// the view or input is inactive, a drag while a button is held, or a hover move.
        /// </summary>
        private void PollPointer()
        {
            DateTime now = DateTime.UtcNow;

            bool tracking = false;
            // If the controller isn't tracking the pointer, active is false and every poll takes
            // the exit path.
            if (Controller.IsTrackingPointer())
                tracking = true;

            StagePoint location;
            bool active;

            if (_buttonDown)
            {
                TimeSpan ago = now.Subtract(_lastButtonTime);
                // Within 0.5 s of the last button activity the poll does nothing; a press at t and
                // a poll at t+0.3 s return here, while a poll at t+0.6 s with the button still
                // down yields a drag.
                if (ago.TotalSeconds < ButtonHoldSeconds)
                    return;
            }

            location = GetMouseLocation();
            active = Ixlerio._x_x___xxxxx__xxx_xxx__.ApplicationLifeSpan.IsActive & tracking;

            CGRect bounds = View.Bounds;
            if (!bounds.Contains(location.ToCGPoint()) ||
                !active)
            {
                // lost the mouse, end it by sending it off area
                SendExit(location, now);
                // Cleared after the exit so that the next poll inside the view compares against no
                // target and sends a fresh hover change.
                _hoverTarget = null;

                SendLeave();
                return;
            }

            PointerEvent held;
            if (_buttonDown)
            {
                // Copy the stored press event (the primary's, else the secondary's) so its start
                // point, time and target stay fixed for later drags and the release.
                held = new PointerEvent(_buttonEvents[0] ?? _buttonEvents[1]);
                held.CurrentPoint = location;
                held.CurrentTime = now;
                // Only the current target is hit-tested again, as a Drag, so the controller sees
                // what lies under the moved pointer.
                held.CurrentTarget = Layout.HitTest(location, EventKind.Drag, MouseButton.None);

                Dispatch(held);
                return;
            }

            PointerEvent move = new PointerEvent();
            move.StartPoint = location;
            move.StartTime = now;
            move.StartTarget = Layout.HitTest(location, EventKind.Move, MouseButton.None);
            move.Button = MouseButton.None;
            move.CurrentPoint = location;
            move.CurrentTime = now;
            move.CurrentTarget = move.StartTarget;
            move.Kind = EventKind.Move;
           
            // Runs before the move is dispatched, so the previous target receives its completed
            // Move first.
            UpdateHoverTarget(location, now, move.StartTarget);

            Dispatch(move);

            _hoverTarget = move.StartTarget;
        }

        internal void SubscribeFrameTick()
        {
            FrameTimer.Unregister(new EventHandler(OnFrameTick), _stageView);
        }

        /// <summary>
        /// Addresses a completed Move to the last hover target; only the first call counts until
        /// Dispatch clears _exitSent.
        /// </summary>
        private void SendExit(StagePoint location, DateTime time)
        {
            if (_exitSent)
                return;

            var exit = new PointerEvent()
            {
                Kind = EventKind.Move,
                Button = MouseButton.None,
                StartTarget = _hoverTarget,
                StartTime = time,
                StartPoint = location,
                CurrentPoint = location,
                CurrentTime = time,
                CurrentTarget = _hoverTarget,
                IsComplete = true,
            };
            _exitSent = true;

            Dispatch(exit);
        }
        
        /// <summary>
        /// Returns the origin when there is no window or the IsActive flag is off; otherwise screen
        /// coordinates are converted to window coordinates and then to view coordinates.
        /// </summary>
        private StagePoint GetMouseLocation()
        {
            if (View.Window == null || !Ixlerio._x_x___xxxxx__xxx_xxx__.ApplicationLifeSpan.IsActive)
                return new StagePoint(0f, 0f);

            return View.ConvertPointFromView(View.Window.ConvertScreenToBase(NSEvent.CurrentMouseLocation), null).ToPointF();
        }

        /// <summary>
        /// Reference-equal objects match, including two nulls; a null paired with a non-null never
        /// does. Otherwise both the runtime types and Equals must agree, so a boxed int 3 and a
        /// boxed long 3 differ.
        /// </summary>
        private static bool SameTarget(object first, object second)
        {
            if (first == second)
                return true;
            if (first == null || second == null)
                return false;

            return first.GetType() == second.GetType() &&
                first.Equals(second);
        }

        /// <summary>
        /// When the target under the pointer has changed, the old one gets a completed Move naming
        /// itself as both start and current target, and then the new target is remembered.
        /// </summary>
        private void UpdateHoverTarget(StagePoint location, DateTime time, object target)
        {
            if (!SameTarget(_hoverTarget, target))
            {
                var state = new PointerEvent()
                {
                    Kind = EventKind.Move,
                    Button = MouseButton.None,
                    StartTarget = _hoverTarget,
                    StartTime = time,
                    StartPoint = location,
                    CurrentPoint = location,
                    CurrentTime = time,
                    CurrentTarget = _hoverTarget,
                    IsComplete = true,
                };
                
                Dispatch(state);

                _hoverTarget = target;
            }
        }

        /// <summary>
        /// A plain mouse-down is reported as a hover Move and clears the held-button state; presses
        /// are started only through BeginButton.
        /// </summary>
        internal void OnMouseDown(NSEvent theEvent)
        {
            WelreLio.StageTelemetry.UserActivity.NoteActivity();

            if (theEvent != null)
            {
                // ignore events outside data area
                StagePoint location = View.ConvertPointFromView(theEvent.LocationInWindow, null).ToPointF();
                // Clicks outside the bounds are dropped before any state changes.
                if (!View.Bounds.Contains(location.ToCGPoint()))
                    return;

                var now = DateTime.UtcNow;

                _lastButtonTime = now;
                _buttonDown = false;

                object target = Layout.HitTest(location, EventKind.Move, MouseButton.None);

                var move = new PointerEvent()
                {
                    Kind = EventKind.Move,
                    Button = MouseButton.None,
                    StartTarget = target,
                    StartTime = now,
                    StartPoint = location,
                    CurrentPoint = location,
                    CurrentTime = now,
                    CurrentTarget = target,
                };

                UpdateHoverTarget(location, now, target);

                Dispatch(move);

                _hoverTarget = target;
            }
        }

        /// <summary>
        /// Magnification is carried in both coordinates of CurrentPoint while StartPoint keeps the
        /// gesture location; a pinch of 0.05 sends (0.05, 0.05).
        /// </summary>
        internal void OnMagnify(NSEvent theEvent)
        {
            var p = View.ConvertPointFromView(theEvent.LocationInWindow, null).ToPointF();
            if (!View.Bounds.Contains(p.ToCGPoint()))
                return;

            var now = DateTime.UtcNow;

            object target = Layout.HitTest(p, EventKind.Zoom, MouseButton.None);
            float magnification = (float)theEvent.Magnification;

            var zoom = new PointerEvent()
            {
                Kind = EventKind.Zoom,
                Button = MouseButton.Touchpad,
                StartTarget = target,
                StartTime = now,
                StartPoint = p,
                CurrentPoint = new StagePoint(magnification, magnification),
                CurrentTime = now,
                CurrentTarget = target,
                IsComplete = true,
            };

            Dispatch(zoom);
        }

        /// <summary>
        /// Records a new press in the given slot and dispatches a separate event built from it, so
        /// the stored press keeps its own values for later drags and the release.
        /// </summary>
        private void BeginButton(NSEvent theEvent, int slot, EventKind kind)
        {
            if (theEvent != null)
            {
                CGPoint location = View.ConvertPointFromView(theEvent.LocationInWindow, null);
                var now = DateTime.UtcNow;

                EventKind hitKind = EventKind.Drag;
                // Only SecondaryDrag is hit-tested as itself; CommandDrag, AlternateDrag and Drag
                // presses are all hit-tested as Drag.
                if (kind == EventKind.SecondaryDrag)
                    hitKind = EventKind.SecondaryDrag;

                object target = Layout.HitTest(location.ToPointF(), hitKind, MouseButton.None);

                _buttonEvents[slot] = new PointerEvent()
                {
                    Kind = kind,
                    Button = MouseButton.None,
                    StartTarget = target,
                    StartTime = now,
                    StartPoint = location.ToPointF(),
                    CurrentPoint = location.ToPointF(),
                    CurrentTime = now,
                    CurrentTarget = target,
                };

                var pressed = new PointerEvent(_buttonEvents[slot]);
                pressed.CurrentPoint = location.ToPointF();
                pressed.CurrentTime = now;
                pressed.CurrentTarget = target;

                _buttonDown = true;
                _lastButtonTime = now;

                Dispatch(pressed);
            }
        }

        private void EndButton(NSEvent theEvent, int slot, EventKind kind)
        {
            // A release with no stored press in this slot is ignored.
            if (_buttonEvents[slot] == null)
                return;

            if (theEvent != null)
            {
                CGPoint location = View.ConvertPointFromView(theEvent.LocationInWindow, null);
                var now = DateTime.UtcNow;

                var released = new PointerEvent(_buttonEvents[slot])
                {
                    CurrentPoint = location.ToPointF(),
                    CurrentTime = now,
                    CurrentTarget = Layout.HitTest(location.ToPointF(), kind, MouseButton.None),
                    IsComplete = true,
                };

                // The released event keeps the kind of its press, except a Shift release, which
                // turns it into a ShiftClick.
                if (kind == EventKind.ShiftClick)
                    released.Kind = kind;

                Dispatch(released);

                // Held-button state is cleared even if the other slot still holds a press.
                _buttonDown = false;
                _lastButtonTime = now;
                _buttonEvents[slot] = null;
            }
        }

        /// <summary>
        /// Builds a drag from the stored press in the slot, updating only the current point, time
        /// and target, and renews the hold time so polling stays out of the way for another 0.5 s.
        /// </summary>
        private void DragButton(NSEvent theEvent, int slot, EventKind kind)
        {
            if (theEvent != null)
            {
                CGPoint location = View.ConvertPointFromView(theEvent.LocationInWindow, null);
                var now = DateTime.UtcNow;

                var dragged = new PointerEvent(_buttonEvents[slot]);
                dragged.CurrentPoint = location.ToPointF();

                _buttonDown = true;
                _lastButtonTime = now;

                dragged.CurrentTime = now;
                dragged.CurrentTarget = Layout.HitTest(location.ToPointF(), kind, MouseButton.None);

                Dispatch(dragged);
            }
        }

        /// <summary>
        /// Device-dependent bits, such as which side's modifier key is down, are dropped so that
        /// the exact comparisons in the callers match.
        /// </summary>
        private AppKit.NSEventModifierMask FilterModifiers(AppKit.NSEventModifierMask modifiers)
        {
            // Keep only the device-independent modifier flags.
            modifiers &= NSEventModifierMask.DeviceIndependentModifierFlagsMask;

            // Filter out caps lock.
            modifiers &= ~NSEventModifierMask.AlphaShiftKeyMask;

            return modifiers;
        }
        
        internal void OnLeftMouseDown(NSEvent theEvent)
        {
            var modifiers_ = FilterModifiers(theEvent.ModifierFlags);

            EventKind kind = EventKind.Drag;

            // The match is exact: Command alone gives CommandDrag, but Command with Shift falls
            // back to a plain Drag.
            if (modifiers_ == NSEventModifierMask.CommandKeyMask)
                kind = EventKind.CommandDrag;
            else if (modifiers_ == NSEventModifierMask.ControlKeyMask)
                kind = EventKind.SecondaryDrag;
            else if (modifiers_ == NSEventModifierMask.AlternateKeyMask)
                kind = EventKind.AlternateDrag;

            BeginButton(theEvent, 0, kind);
        }

        internal void OnLeftMouseUp(NSEvent theEvent)
        {
            var modifiers_ = FilterModifiers(theEvent.ModifierFlags);

            EventKind kind = EventKind.Drag;

            // Only Shift alone makes the release a ShiftClick.
            if (modifiers_ == NSEventModifierMask.ShiftKeyMask)
                kind = EventKind.ShiftClick;

            EndButton(theEvent, 0, kind);
        }
        
        internal void OnRightMouseDown(NSEvent theEvent)
        {
            DragButton(theEvent, 0, EventKind.Drag);
        }

        internal void OnRightMouseDownAlt(NSEvent theEvent)
        {
            BeginButton(theEvent, 1, EventKind.SecondaryDrag);
        }

        internal void OnRightMouseUp(NSEvent theEvent)
        {
            EndButton(theEvent, 1, EventKind.SecondaryDrag);
        }

        internal void OnOtherMouseDown(NSEvent theEvent)
        {
            DragButton(theEvent, 1, EventKind.SecondaryDrag);
        }
		
        internal void OnPressureChanged(NSEvent theEvent)
        {
            // Stage 2 is the deeper press of a force-click trackpad; reaching it starts an
            // AlternateDrag in the primary slot.
            if (theEvent.Stage == 2)
                BeginButton(theEvent, 0, EventKind.AlternateDrag);
        }

        /// <summary>
        /// Reports the scroll delta, not the location, as both points, and marks the event Touchpad
        /// when the deltas are precise.
        /// </summary>
        internal void OnScrollWheel(NSEvent theEvent)
        {
            CoreGraphics.CGPoint location = View.ConvertPointFromView(theEvent.LocationInWindow, null);
            var now = DateTime.UtcNow;
            CoreGraphics.CGPoint delta = new CoreGraphics.CGPoint(theEvent.ScrollingDeltaX, theEvent.ScrollingDeltaY);
            object target = Layout.HitTest(location.ToPointF(), EventKind.Scroll, MouseButton.None);

            PointerEvent scroll = new PointerEvent()
            {
                Kind = EventKind.Scroll,
                Button = MouseButton.None,
                StartTarget = target,
                StartTime = now,
                StartPoint = delta.ToPointF(),
                CurrentPoint = delta.ToPointF(),
                CurrentTime = now,
                CurrentTarget = target,
            };

            if (theEvent.HasPreciseScrollingDeltas)
                scroll.Button = MouseButton.Touchpad;

            scroll.CurrentTime = now;
            scroll.CurrentTarget = target;

            scroll.IsComplete = true;

            // [Cmd] + scrolling zooms in/out
            if (FilterModifiers(theEvent.ModifierFlags) == AppKit.NSEventModifierMask.CommandKeyMask)
            {
                scroll.Kind = EventKind.Zoom;
                scroll.Button = MouseButton.None;

                // Command-scrolling becomes a zoom: a vertical delta of 50 gives 50 / 500 = 0.1 in
                // both coordinates, and StartPoint switches from the delta to the pointer
                // location.
                float zoom = scroll.CurrentPoint.Y / 500f;

                scroll.CurrentPoint = new StagePoint(zoom, zoom);
                scroll.StartPoint = location.ToPointF();
            }

            Dispatch(scroll);
        }
    }
}
