/*
 * Hosts a stage inside a WPF element. It turns mouse, wheel and touch input into StageEventArgs
 * for the controller, and repaints the stage surface on each WPF render tick. Touch points are
 * kept per device and fed to the gesture recognizer, and every mouse handler does nothing while
 * any touch is active. Button and move handlers build events by copying the stored press event,
 * and a per-frame poll re-sends drag updates, hover changes, and an exit or reset when the cursor
 * leaves the element. Mouse events go through DispatchEvent, which sends a Reset instead when the
 * window or its menus are busy; Detach unhooks the render handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WelreLio.Gestures;
using WelreLio.StageModel;
using WelreLio.TheStage;

namespace WelreLio.Desktop.StageHost
{
    internal sealed class WpfStageView : VisualHostElement, IStageView
    {
        private const float DragTimeoutSeconds = .5f;
        /// <summary>
        /// The last event handed to the controller; SendReset reads it so that two Reset events
        /// never go out back to back.
        /// </summary>
        private StageEventArgs lastDispatchedEvent;
        /// <summary>
        /// Set once an exit event has gone out; DispatchEvent clears it for any event other than a
        /// completed Move, so the cursor leaving produces one exit until new activity happens.
        /// </summary>
        private bool exitEventSent;
        /// <summary>
        /// The hit-test target under the cursor as of the last hover update, compared with
        /// AreSameTarget to detect entering a different target.
        /// </summary>
        private object hoverTarget;
        /// <summary>
        /// Stored press events, null when no press is in progress; later drag and release events
        /// are copies of these with only the current fields changed, so Kind, start point and start
        /// target stay those of the press.
        /// </summary>
        private StageEventArgs leftDownEvent, rightDownEvent;
        /// <summary>
        /// Together with lastMouseActivity, this lets PollMouse skip drag polling for half a second
        /// after a real mouse event, so polled updates do not interleave with live ones.
        /// </summary>
        private bool isLeftDragging;
        private DateTime lastMouseActivity;
        /// <summary>
        /// Raised by the controller's redraw callback, by a DPI change, or by the controller's
        /// NeedsRedraw check, and consumed once per render tick.
        /// </summary>
        private bool needsRedraw;
        private readonly StageSurface surface;
        private readonly TouchGestures.GestureRecognizer gestureRecognizer;
        private readonly IStageController controller;
        /// <summary>
        /// Evaluated on every touch event; when it returns true the event is neither handled nor
        /// passed to the recognizer.
        /// </summary>
        private readonly Func<bool> ignoreTouch;
        /// <summary>
        /// Latest touch point per device; while it is non-empty, mouse events are ignored, so a
        /// finger on the screen does not also drive mouse logic.
        /// </summary>
        private readonly Dictionary<TouchDevice, TouchPoint> activeTouches = new Dictionary<TouchDevice, TouchPoint>();

        public WpfStageView(IStageController stageController, Func<bool> touchIgnored)
        {
            controller = stageController;
            ignoreTouch = touchIgnored;
            // The callback only raises the flag; painting waits for the next render tick, so
            // several requests in one frame cost a single redraw.
            stageController.RedrawRequested = () => { needsRedraw = true; };
            surface = stageController.CreateSurface();
            surface.Host = this;
            surface.DpiScale = (float) System.Windows.Media.VisualTreeHelper.GetDpi(this).DpiScaleX;
            // ActualWidth and ActualHeight may not reflect the final layout yet; HandleSizeChanged
            // resets the surface size whenever layout changes it.
            surface.SetSize((float) ActualWidth, (float) ActualHeight);
            gestureRecognizer = new TouchGestures.GestureRecognizer(surface, stageController);
            MouseLeftButtonDown += HandleLeftButtonDown;
            MouseLeftButtonUp += HandleLeftButtonUp;
            MouseRightButtonDown += HandleRightButtonDown;
            MouseRightButtonUp += HandleRightButtonUp;
            SizeChanged += HandleSizeChanged;
            MouseMove += HandleMouseMove;
            MouseWheel += HandleMouseWheel;
            TouchDown += HandleTouchDown;
            TouchUp += HandleTouchUp;
            TouchMove += HandleTouchMove;
            // Turning off press-and-hold keeps a held finger or stylus from being turned into the
            // system's right-click gesture.
            System.Windows.Input.Stylus.SetIsPressAndHoldEnabled(this, false);
            // Rendering is a static event, so it keeps this view alive and ticking until Detach
            // removes the handler.
            System.Windows.Media.CompositionTarget.Rendering += HandleRendering;
        }

        /// <summary>
        /// Replaces this device's stored point, gives the recognizer the full set of current
        /// points, then lets it update.
        /// </summary>
        private void HandleTouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (ignoreTouch())
                return;

            e.Handled = true;
            activeTouches[e.TouchDevice] = e.GetTouchPoint(this);
            gestureRecognizer.TouchesMoved(GetTouchLocations());
            gestureRecognizer.Update();
        }

        /// <summary>
        /// The recognizer sees the point set that still includes the lifting finger; the device is
        /// removed only afterwards, so reversing these two steps would report the end without that
        /// point.
        /// </summary>
        private void HandleTouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (ignoreTouch())
                return;

            e.Handled = true;
            gestureRecognizer.TouchesEnded(GetTouchLocations());
            activeTouches.Remove(e.TouchDevice);
            gestureRecognizer.Update();
        }

        /// <summary>
        /// Capturing the device keeps its move and up events coming to this element after the
        /// finger leaves its bounds.
        /// </summary>
        private void HandleTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            if (ignoreTouch())
                return;

            e.Handled = true;
            CaptureTouch(e.TouchDevice);
            e.TouchDevice.Capture(this);
            activeTouches[e.TouchDevice] = e.GetTouchPoint(this);
            gestureRecognizer.TouchesBegan(GetTouchLocations());
        }

        /// <summary>
        /// Positions come out in dictionary enumeration order, with no device identity attached to
        /// each location.
        /// </summary>
        private IReadOnlyList<TouchGestures.TouchLocation> GetTouchLocations()
        {
            var touchPoints = new List<TouchGestures.TouchLocation>();
            foreach (var touchPoint in activeTouches.Values)
            {
                var p = new TouchGestures.TouchLocation(touchPoint.Position.X, touchPoint.Position.Y);
                touchPoints.Add(p);
            }
            return touchPoints;
        }

        /// <summary>
        /// The controller renders into the surface, then the painter writes the surface into the
        /// open drawing context; EndFrame runs inside the using block, before the context is
        /// closed.
        /// </summary>
        private void Redraw()
        {
            ClearDrawing();
            using (var dc = OpenDrawing())
            {
                controller.Render();
                surface.Painter.Paint(dc);
                surface.EndFrame();
            }
        }

        /// <summary>
        /// Goes straight to the controller instead of through DispatchEvent, because
        /// DispatchEvent's busy checks are what call this method.
        /// </summary>
        private void SendReset()
        {
            if (lastDispatchedEvent != null && lastDispatchedEvent.Kind == StageEventKind.Reset)
                return;

            var args = new StageEventArgs
            {
                Kind = StageEventKind.Reset
            };
            var now = DateTime.UtcNow;
            args.StartTime = args.CurrentTime = now;
            controller.ProcessEvent(args, false);
            lastDispatchedEvent = args;
        }

        /// <summary>
        /// The release event is a completed copy of the stored press, so its Kind stays RightDown
        /// and IsComplete marks the release; with no stored press the release is dropped.
        /// </summary>
        private void HandleRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            if (rightDownEvent == null)
                return;

            var point = GetMousePosition();
            var now = DateTime.UtcNow;
            var args = new StageEventArgs(rightDownEvent);
            args.CurrentPoint = point;
            args.CurrentTime = now;
            args.CurrentTarget = surface.HitTest(point, StageEventKind.RightDown, PointerKind.Mouse);
            args.IsComplete = true;
            DispatchEvent(args);
            rightDownEvent = null;
        }

        /// <summary>
        /// Unlike the left button, no mouse capture is taken, so a release outside the element may
        /// never arrive here.
        /// </summary>
        private void HandleRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            var point = GetMousePosition();
            var now = DateTime.UtcNow;
            var value = surface.HitTest(point, StageEventKind.RightDown, PointerKind.Mouse);
            rightDownEvent = new StageEventArgs
            {
                Kind = StageEventKind.RightDown,
                Pointer = PointerKind.Mouse,
                StartTarget = value,
                StartTime = now,
                StartPoint = point,
                CurrentPoint = point,
                CurrentTime = now,
                CurrentTarget = value
            };
            DispatchEvent(rightDownEvent);
        }

        private void HandleSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            surface.SetSize((float) ActualWidth, (float) ActualHeight);
            controller.Resized();
        }

        /// <summary>
        /// When the left button is held but no press was recorded here, for example when the press
        /// began outside, the move is ignored; otherwise it becomes an incomplete copy of the press
        /// event.
        /// </summary>
        private void HandleMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            var pointer = e.GetPosition((UIElement) sender);
            var point = new CoreFx.System.Drawing.PointF((float) pointer.X, (float) pointer.Y);
            StageEventArgs args;

            var now = DateTime.UtcNow;
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (leftDownEvent == null)
                    return;

                var value = surface.HitTest(point, StageEventKind.LeftDown, PointerKind.Mouse);
                args = new StageEventArgs(leftDownEvent);
                args.CurrentPoint = point;
                args.CurrentTime = now;
                args.CurrentTarget = value;
                args.IsComplete = false;
                isLeftDragging = true;
                lastMouseActivity = now;
                DispatchEvent(args);
                return;
            }

            // Hover handling runs before the move is dispatched, so the old target receives its
            // leave event before the new move, and hoverTarget is finally set to the new target.
            var val = surface.HitTest(point, StageEventKind.Move, PointerKind.Mouse);
            args = new StageEventArgs
            {
                Kind = StageEventKind.Move,
                Pointer = PointerKind.Mouse,
                StartTarget = val,
                StartTime = now,
                StartPoint = point,
                CurrentPoint = point,
                CurrentTime = now,
                CurrentTarget = val
            };
            lastMouseActivity = now;
            isLeftDragging = false;
            UpdateHoverTarget(point, now, val);
            DispatchEvent(args);
            hoverTarget = val;
        }

        /// <summary>
        /// Two targets match when they are the same reference, or when both are non-null with the
        /// same runtime type and Equals agrees; null never matches a non-null value, and a boxed
        /// int 3 does not match a boxed long 3.
        /// </summary>
        private static bool AreSameTarget(object first, object second)
        {
            return ReferenceEquals(first, second)
                   || !ReferenceEquals(first, null)
                   && !ReferenceEquals(second, null)
                   && first.GetType() == second.GetType()
                   && first.Equals(second);
        }

        /// <summary>
        /// When the target changes, a completed Move addressed to the previous target, which may be
        /// null, is sent, and then the new target is recorded.
        /// </summary>
        private void UpdateHoverTarget(CoreFx.System.Drawing.PointF point, DateTime time, object target)
        {
            if (activeTouches.Values.Count > 0)
                return;

            if (!AreSameTarget(hoverTarget, target))
            {
                var args = new StageEventArgs
                {
                    Kind = StageEventKind.Move,
                    Pointer = PointerKind.Mouse,
                    StartTarget = hoverTarget,
                    StartTime = time,
                    StartPoint = point,
                    CurrentPoint = point,
                    CurrentTime = time,
                    CurrentTarget = hoverTarget,
                    IsComplete = true
                };
                DispatchEvent(args);
                hoverTarget = target;
            }
        }

        /// <summary>
        /// Sends a completed Move to the current hover target, which marks the cursor leaving;
        /// exitEventSent limits this to once per departure.
        /// </summary>
        private void SendExitEvent(CoreFx.System.Drawing.PointF point, DateTime time)
        {
            if (exitEventSent)
                return;

            var args = new StageEventArgs
            {
                Kind = StageEventKind.Move,
                Pointer = PointerKind.Mouse,
                StartTarget = hoverTarget,
                StartTime = time,
                StartPoint = point,
                CurrentPoint = point,
                CurrentTime = time,
                CurrentTarget = hoverTarget,
                IsComplete = true
            };
            exitEventSent = true;
            DispatchEvent(args);
        }

        /// <summary>
        /// Capturing the mouse makes the matching button-up arrive even when the cursor is released
        /// outside the element.
        /// </summary>
        private void HandleLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            CaptureMouse();

            var point = GetMousePosition();
            var now = DateTime.UtcNow;
            var value = surface.HitTest(point, StageEventKind.LeftDown, PointerKind.Mouse);
            leftDownEvent = new StageEventArgs
            {
                Kind = StageEventKind.LeftDown,
                Pointer = PointerKind.Mouse,
                StartTarget = value,
                StartTime = now,
                StartPoint = point,
                CurrentPoint = point,
                CurrentTime = now,
                CurrentTarget = value,
            };
            // The modifier tests use exact equality, so Ctrl+Shift or Ctrl+Alt leaves the kind as
            // plain LeftDown.
            if (Keyboard.Modifiers == ModifierKeys.Control)
                leftDownEvent.Kind = StageEventKind.ControlLeftDown;
            else if (Keyboard.Modifiers == ModifierKeys.Alt)
                leftDownEvent.Kind = StageEventKind.AltLeftDown;
            isLeftDragging = true;
            lastMouseActivity = now;
            DispatchEvent(leftDownEvent);
        }

        /// <summary>
        /// Capture is released even when no press was recorded; Kind comes from the press
        /// (LeftDown, ControlLeftDown or AltLeftDown) unless Shift alone is held, which gives
        /// ShiftLeftUp.
        /// </summary>
        private void HandleLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            ReleaseMouseCapture();

            if (leftDownEvent != null)
            {
                var point = GetMousePosition();
                var now = DateTime.UtcNow;
                var args = new StageEventArgs(leftDownEvent)
                {
                    CurrentPoint = point,
                    CurrentTime = now,
                    CurrentTarget = surface.HitTest(point, StageEventKind.LeftDown, PointerKind.Mouse),
                    IsComplete = true,
                };
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                    args.Kind = StageEventKind.ShiftLeftUp;
                DispatchEvent(args);
                leftDownEvent = null;
                isLeftDragging = false;
            }
        }

        /// <summary>
        /// The point fields carry scroll amounts, not a position. With a Ctrl key down, both axes
        /// get Delta times the coarse factor; otherwise only Y gets Delta times the smooth factor.
        /// If ScrollHeight divided by WheelScrollLines were 5, Delta 120 would give a smooth Y of
        /// 120 × 5 × 0.02 = 12, or a coarse 0.12 on each axis.
        /// </summary>
        private void HandleMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (activeTouches.Values.Count > 0)
                return;

            var pointer = e.GetPosition((UIElement) sender);
            var point = new CoreFx.System.Drawing.PointF((float) pointer.X, (float) pointer.Y);
            var now = DateTime.UtcNow;
            var target = surface.HitTest(point, StageEventKind.SmoothWheel, PointerKind.Mouse);
            StageEventKind wheel;
            CoreFx.System.Drawing.PointF value;
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                wheel = StageEventKind.CoarseWheel;
                value = new CoreFx.System.Drawing.PointF(e.Delta * CoarseWheelFactor, e.Delta * CoarseWheelFactor);
            }
            else
            {
                wheel = StageEventKind.SmoothWheel;
                value = new CoreFx.System.Drawing.PointF(0f, e.Delta * SmoothWheelFactor);
            }

            var args = new StageEventArgs()
            {
                Kind = wheel,
                Pointer = PointerKind.Mouse,
                StartTarget = target,
                StartTime = now,
                StartPoint = value,
                CurrentPoint = value,
                CurrentTime = now,
                CurrentTarget = target,
                IsComplete = true
            };
            DispatchEvent(args);
        }

        /// <summary>
        /// While the window is inactive, a stage drag is running, or any tracked popup is open, the
        /// event is dropped and a Reset is sent instead.
        /// </summary>
        private void DispatchEvent(StageEventArgs args)
        {
            var window = Window.GetWindow(this);
            if (!window.IsActive || StageDragState.IsDragging || PopupTracker.OpenCount > 0)
            {
                SendReset();
                return;
            }

            // Searches the window content up to three panel levels deep for a menu; any open
            // submenu also turns this event into a Reset.
            var menu = FindMenu(window.Content as Panel, 3);
            if (menu != null)
            {
                foreach (MenuItem item in menu.Items)
                {
                    if (item.IsSubmenuOpen)
                    {
                        SendReset();
                        return;
                    }
                }
            }

            controller.ProcessEvent(args, false);

            // Only a completed Move, which is what exit and hover-leave events are, leaves
            // exitEventSent as it was.
            if (args.Kind != StageEventKind.Move || !args.IsComplete)
                exitEventSent = false;

            lastDispatchedEvent = args;
        }

        /// <summary>
        /// A depth-first search through nested panels that returns the first Menu found; depth
        /// counts panel levels, so depth 0 returns null without looking.
        /// </summary>
        private static Menu FindMenu(Panel panel, int depth)
        {
            if (depth == 0)
                return null;

            if (panel.Children.Count > 0)
            {
                foreach (UIElement child in panel.Children)
                {
                    if (child is Panel)
                    {
                        var menu = FindMenu(child as Panel, depth - 1);
                        if (menu != null)
                            return menu;
                    }
                    if (child is Menu)
                        return child as Menu;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs on every render tick, so hover, drag and exit updates continue even when the mouse
        /// is not moving.
        /// </summary>
        private void PollMouse()
        {
            if (activeTouches.Values.Count > 0)
                return;

            var now = DateTime.UtcNow;
            if (now.Subtract(lastMouseActivity).TotalSeconds < 0.5 && isLeftDragging)
                return;

            var xwtMainWindowAvailableAndActive = StageSession.MainWindow != null && ((Xwt.WPFBackend.WindowBackend) ((Xwt.Window) StageSession.MainWindow).WindowBackend).Window.IsActive;
            var lastMouseEventComesFromThisStage = StageSession.LastMouseEvent != null && StageSession.LastMouseEvent.Controller == controller;
            var point = GetMousePosition();
            // When the cursor is outside the rendered area, the element sends an exit to the old
            // hover target, forgets that target and sends a Reset, so no stale hover or drag state
            // stays with the controller.
            if (point.X < 0 || point.Y < 0 || point.X > RenderSize.Width || point.Y > RenderSize.Height)
            {
                SendExitEvent(point, now);
                hoverTarget = null;
                SendReset();
                return;
            }

            // Re-sends the press as an incomplete drag update with a fresh hit test, so the target
            // under a motionless cursor still updates during a drag.
            if (isLeftDragging)
            {
                var args = new StageEventArgs(leftDownEvent)
                {
                    CurrentPoint = point,
                    CurrentTime = now,
                    CurrentTarget = surface.HitTest(point, StageEventKind.LeftDown, PointerKind.Mouse)
                };
                DispatchEvent(args);
                return;
            }

            // Hover polling runs only when the Xwt main window is active and the last stage mouse
            // event belonged to this controller, so an inactive stage does not send hover events.
            if (xwtMainWindowAvailableAndActive && lastMouseEventComesFromThisStage)
            {
                var args = new StageEventArgs
                {
                    StartPoint = point,
                    StartTime = now,
                    StartTarget = surface.HitTest(point, StageEventKind.Move, PointerKind.Mouse),
                    Pointer = PointerKind.Mouse,
                    CurrentPoint = point,
                    CurrentTime = now,
                    Kind = StageEventKind.Move
                };
                args.CurrentTarget = args.StartTarget;
                UpdateHoverTarget(point, now, args.StartTarget);
                DispatchEvent(args);
                hoverTarget = args.StartTarget;
            }
        }

        private CoreFx.System.Drawing.PointF GetMousePosition()
        {
            var pointer = Mouse.GetPosition(this);
            return new CoreFx.System.Drawing.PointF((float) pointer.X, (float) pointer.Y);
        }

        /// <summary>
        /// Polling runs before painting, so events it dispatches can request a redraw that is drawn
        /// in this same tick.
        /// </summary>
        private void HandleRendering(object sender, EventArgs e)
        {
            if (controller.NeedsRedraw())
                needsRedraw = true;
            PollMouse();
            if (needsRedraw)
            {
                // The flag is cleared before painting, so a request raised while this frame renders
                // is drawn on the next tick.
                needsRedraw = false;
                Redraw();
            }
        }


        /// <summary>
        /// The new horizontal scale is used for the surface, and a redraw is requested so content
        /// is drawn at the new DPI.
        /// </summary>
        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            base.OnDpiChanged(oldDpi, newDpi);
            surface.DpiScale = (float) newDpi.DpiScaleX;
            needsRedraw = true;
        }

        /// <summary>
        /// Unhooks the static render handler; until this is called, the view keeps polling and
        /// redrawing.
        /// </summary>
        public void Detach()
        {
            CompositionTarget.Rendering -= HandleRendering;
        }

        /// <summary>
        /// Both factors scale the wheel delta by the system's ScrollHeight per WheelScrollLines
        /// value; the coarse factor is one hundredth of the smooth one.
        /// </summary>
        private static readonly float CoarseWheelFactor = (float) (SystemParameters.ScrollHeight / SystemParameters.WheelScrollLines * .0002);
        private static readonly float SmoothWheelFactor = (float) (SystemParameters.ScrollHeight / SystemParameters.WheelScrollLines * .02);
    }
}
