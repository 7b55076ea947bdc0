/*
 * Hosts a note stage in a WPF element: it turns mouse, wheel and touch events into StageInput
 * records for the stage controller and repaints the stage once per WPF render frame. Mouse and
 * wheel events, and the pointer state re-sent on each frame, all pass through
 * _Forensics_StageInput. That method holds input back while the window is inactive, a modal is
 * open, note generation is busy, or a menu is open, and sends a NonInput event instead. Touch
 * events go to an InteractionsEventProcessor rather than to the controller directly.
 * TargetRendering drives both the re-sent pointer input and painting, so Detach must be called to
 * stop frame callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using WelreLio.Desktop;
using WelreLio.Notes;
using WelreLio.Notes.Interactions;
using WelreLio.Stage;
using WelreLio.Sys.Logging;

using PointF = CoreFx.System.Drawing.PointF;

namespace WelreLio.WindowsApp.Stage
{
    internal sealed partial class WpfStageView : SkiaStageElement, IStageView
    {
        private const float MinimumScale = 0.5f;

        private static readonly ILogger _Logger = LogManager.GetLogger(DeObfuscate("\u0088\u008B\u008F³\u008Aan`;KJDUWH5c\u0015+\u0012G'\u001E\u0010áãäéòÜÎÑØ\u0092¢·®", "\u000Eä\u000CÝÓ\u009Få2;Ì\u001B"));
        /// <summary>
        /// Wheel-to-zoom factor: one hundredth of the scroll factor below. For example, with
        /// ScrollHeight 17 and WheelScrollLines 3, one 120-unit notch gives 17/3*0.0002*120 ≈ 0.136
        /// on each axis.
        /// </summary>
        private static readonly float NOTES_WHEEL_INERTIA_ZOOM = (float)(SystemParameters.ScrollHeight / SystemParameters.WheelScrollLines * 0.0002);
        /// <summary>
        /// Wheel-to-scroll factor in pixels per wheel unit. With ScrollHeight 17 and
        /// WheelScrollLines 3, a 120-unit notch moves 17/3*0.02*120 ≈ 13.6 vertically.
        /// </summary>
        private static readonly float NOTES_WHEEL_INERTIA = (float)(SystemParameters.ScrollHeight / SystemParameters.WheelScrollLines * 0.02);

        private readonly IStageController _stageController;
        private readonly InteractionsEventProcessor _stageInteractions;

        private readonly StageViewModel _model;
        /// <summary>
        /// Pending right-button press; set on right down and cleared on right up, so a right up
        /// with no matching down is ignored.
        /// </summary>
        private StageInput _lastInputEvent;
        /// <summary>
        /// Pending left-button press; drags and the release are copied from it, so they keep its
        /// start point, start hit and modifier-based event type.
        /// </summary>
        private StageInput _mouseDownEventStageEvent;
        /// <summary>
        /// Last input handed to the controller; when it is already a NonInput event,
        /// OnNonInputTimerTick skips sending another.
        /// </summary>
        private StageInput _nonInputTimerInput;
        /// <summary>
        /// Hit result of the last hover, compared with the next hit to detect when the pointer
        /// leaves one target for another.
        /// </summary>
        private object _lastTypeHit;
        /// <summary>
        /// Active touches keyed by device; while it is non-empty, every mouse handler returns
        /// early, so mouse events raised from touch are ignored.
        /// </summary>
        private readonly Dictionary<TouchDevice, TouchPoint> _touchPoints = new Dictionary<TouchDevice, TouchPoint>();
        /// <summary>
        /// Set after the out-of-bounds hover is sent, so it goes out once; cleared by any later
        /// processed input other than a completed hover.
        /// </summary>
        private bool _anyStageInputs;
        private bool _isMouseDown;
        private bool _forceRenderOnTick;

        private DateTime _lastWindowedEvent;
        /// <summary>
        /// While this returns true, the touch handlers leave the event unhandled and do nothing.
        /// </summary>
        private readonly Func<bool> _canUpdateWpf;

        public WpfStageView(IStageController stageController, Func<bool> canUpdateWpf)
        {
            _stageController = stageController;
            _canUpdateWpf = canUpdateWpf;
            // The controller can request a repaint at any time; the flag is only consumed on the
            // next render frame, in TargetRendering.
            _stageController.ForcedRenderHandler = () =>
                {
                    _forceRenderOnTick = true;
                };

            _model = _stageController.GetViewModel();
            _model.View = this;
            // DPI and size are read once here; OnDpiChanged and OnSizeChanged keep them current
            // after that.
            _model.DpiScale = (float)VisualTreeHelper.GetDpi(this).DpiScaleX;
            _model.SetSize((float)ActualWidth, (float)ActualHeight);

            _stageInteractions = new InteractionsEventProcessor(_model, stageController);

            MouseLeftButtonDown += OnMouseLeftButtonDown;
            MouseLeftButtonUp += OnMouseLeftButtonUp;
            MouseRightButtonDown += OnMouseRightButtonDown;
            MouseRightButtonUp += OnMouseRightButtonUp;

            SizeChanged += OnSizeChanged;
            MouseMove += OnMouseMove;
            MouseWheel += OnMouseWheel;

            TouchDown += OnTouchDown;
            TouchUp += OnTouchUp;
            TouchMove += OnTouchMove;

            // Turns off the press-and-hold gesture so that a held finger stays a plain touch and
            // is not turned into a right-click.
            Stylus.SetIsPressAndHoldEnabled(this, false);

            // Frame-driven loop: TargetRendering runs for every WPF frame until Detach removes it.
            CompositionTarget.Rendering += TargetRendering;
        }

        private void OnTouchMove(object sender, TouchEventArgs e)
        {
            if (_canUpdateWpf())
            {
                return;
            }

            e.Handled = true;

            // Stores the latest position for this device; the processor always gets the full set
            // of current touches, not just the one that moved.
            _touchPoints[e.TouchDevice] = e.GetTouchPoint(this);
            _stageInteractions.ProcessTouchMove(MapTouches());
            _stageInteractions.Flush();
        }

        private void OnTouchUp(object sender, TouchEventArgs e)
        {
            if (_canUpdateWpf())
            {
                return;
            }

            e.Handled = true;

            // The lifted touch is still in the map when the processor is called, so the up event
            // carries its final position; it is removed afterwards.
            _stageInteractions.ProcessTouchUp(MapTouches());
            _touchPoints.Remove(e.TouchDevice);
            _stageInteractions.Flush();
        }

        private void OnTouchDown(object sender, TouchEventArgs e)
        {
            if (_canUpdateWpf())
            {
                return;
            }

            e.Handled = true;

            // Captures through both the element and the device so that moves and the up keep
            // arriving here after the finger leaves the element's bounds.
            CaptureTouch(e.TouchDevice);
            e.TouchDevice.Capture(this);

            _touchPoints[e.TouchDevice] = e.GetTouchPoint(this);
            // Unlike move and up, a touch down is not flushed immediately.
            _stageInteractions.ProcessTouchDown(MapTouches());
        }

        /// <summary>
        /// Copies each tracked touch's X and Y, in dictionary enumeration order, into a new list of
        /// TouchLocation.
        /// </summary>
        private IReadOnlyList<TouchLocation> MapTouches()
        {
            var mapped = new List<TouchLocation>();
            
            foreach (var touchPoint in _touchPoints.Values)
            {
                var newTouchPoint = new TouchLocation(touchPoint.Position.X, touchPoint.Position.Y);
                mapped.Add(newTouchPoint);
            }

            return mapped;
        }

        private void Paint()
        {
            // The stage is painted first, then overlays are drawn on top in the drawing context.
            // EndFrame runs before the context is disposed.
            PaintGraphics();

            using (var dc = OpenDrawingContext())
            {
                _stageController.DrawOverlays();
                _model.Overlays.Draw(dc);
                _model.EndFrame();
            }
        }

        private static string DeObfuscate(string value, string secret4)
        {
            // The key is the char sum of the first four characters of secret4, which must
            // therefore be at least four long; the sum wraps to 16 bits.
            char key = (char)(secret4[0] + secret4[1] + secret4[2] + secret4[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so each character is XORed with (key + 7*i) % 255.
                // For example, with key 100, index 2 uses 114. Applying it twice gives back the
                // input.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }

            return new string(chars);
        }

        private void OnNonInputTimerTick()
        {
            // Sends at most one NonInput event in a row; any other input recorded by
            // _Forensics_StageInput re-arms it.
            if (_nonInputTimerInput != null && _nonInputTimerInput.EventType == StageEventFlags.NonInput)
            {
                return;
            }

            var stageEvent = new StageInput { EventType = StageEventFlags.NonInput };
            DateTime now = DateTime.UtcNow;
            stageEvent.StartTime = stageEvent.Time = now;
            // Goes straight to the controller and bypasses the window and menu checks in
            // _Forensics_StageInput.
            _stageController.ProcessInput(stageEvent, false);
            _nonInputTimerInput = stageEvent;
        }

        private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            if (_lastInputEvent == null)
            {
                return;
            }
            
            PointF eventLocation = _GetMouseLocation();

            var now = DateTime.UtcNow;

            // The release is a copy of the press, so it keeps the Secondary type and start data,
            // with the end position and hit filled in and marked complete.
            var stageEventInput = new StageInput(_lastInputEvent)
            {
                Location = eventLocation,
                Time = now,
                Hit = _model.HitTest(eventLocation, StageEventFlags.Secondary, NotesStrokeOrStagePart.Stage),
                IsComplete = true
            };

            _Forensics_StageInput(stageEventInput);
            _lastInputEvent = null;
        }

        private void OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click while a generation result awaits confirmation only dismisses that
            // confirmation; the click itself is not sent to the stage.
            if (NoteGenerationState.IsNoteGenerationPendingConfirmation)
            {
                NoteWindows.Generation.PendingResult?.Confirmation?.Dismiss();
                return;
            }
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }
            
            PointF eventLocation = _GetMouseLocation();
                        
            var now = DateTime.UtcNow;
            var typeHit = _model.HitTest(eventLocation, StageEventFlags.Secondary, NotesStrokeOrStagePart.Stage);

            _lastInputEvent = new StageInput
            {
                EventType = StageEventFlags.Secondary,
                Part = NotesStrokeOrStagePart.Stage,
                StartHit = typeHit,
                StartTime = now,
                StartLocation = eventLocation,
                Location = eventLocation,
                Time = now,
                Hit = typeHit
            };

            _Forensics_StageInput(_lastInputEvent);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _model.SetSize((float)ActualWidth, (float)ActualHeight);
            _stageController.InvalidateLayout();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            Point location = e.GetPosition(this);

            PointF eventLocation;
            eventLocation = new PointF((float)location.X, (float)location.Y);

            // With the left button held, a drag update is sent: an incomplete copy of the press
            // event. Without a recorded press, for example when the press began outside the
            // element, nothing is sent.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_mouseDownEventStageEvent == null)
                {
                    return;
                }

                DateTime now = DateTime.UtcNow;
                object typeHit = _model.HitTest(eventLocation, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage);
                var stageEvent = new StageInput(_mouseDownEventStageEvent);
                stageEvent.Location = eventLocation;
                stageEvent.Time = now;
                stageEvent.Hit = typeHit;
                stageEvent.IsComplete = false;

                _isMouseDown = true;
                // Refreshes the time that _OnTimerTick compares against, so it does not re-send
                // the drag within 0.5 s of a real move.
                _lastWindowedEvent = now; 
                _Forensics_StageInput(stageEvent);
            }
            else
            {
                DateTime now = DateTime.UtcNow;
                object typeHit = _model.HitTest(eventLocation, StageEventFlags.Hover, NotesStrokeOrStagePart.Stage);
                var stageEvent = new StageInput()
                {
                    EventType = StageEventFlags.Hover,
                    Part = NotesStrokeOrStagePart.Stage,
                    StartHit = typeHit,
                    StartTime = now,
                    StartLocation = eventLocation,
                    Location = eventLocation,
                    Time = now,
                    Hit = typeHit
                };
                _lastWindowedEvent = now;
                _isMouseDown = false;

                // If the hover target changed, a completed hover for the old target is sent first,
                // then the new hover starts.
                _Forensics_MouseUp(eventLocation, now, typeHit);
                _Forensics_StageInput(stageEvent);
                _lastTypeHit = typeHit;
            }
        }

        /// <summary>
        /// Equal when both references are the same or both are null. Otherwise the values must have
        /// the same runtime type and Equals must agree, so equal values of different types count as
        /// a change.
        /// </summary>
        private static bool _MemberwiseEquals(object lhs, object rhs)
        {
            if (lhs == rhs)
            {
                return true;
            }

            if (lhs == null || rhs == null)
            {
                return false;
            }

            return lhs.GetType() == rhs.GetType() && lhs.Equals(rhs);
        }

        private void _Forensics_MouseUp(PointF eventLocation, DateTime now, object typeHit)
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            // The completed hover is built from _lastTypeHit, the target being left, not from the
            // new hit.
            if (!_MemberwiseEquals(_lastTypeHit, typeHit))
            {
                var stageEvent = new StageInput()
                {
                    EventType = StageEventFlags.Hover,
                    Part = NotesStrokeOrStagePart.Stage,
                    StartHit = _lastTypeHit,
                    StartTime = now,
                    StartLocation = eventLocation,
                    Location = eventLocation,
                    Time = now,
                    Hit = _lastTypeHit,
                    IsComplete = true
                };
                
                _Forensics_StageInput(stageEvent);
                _lastTypeHit = typeHit;
            }
        }

        private void _Forensics_DrawHandle(PointF eventLocation, DateTime now)
        {
            // Guard so that, once the pointer is outside the element, the closing hover is sent on
            // the first frame only and not on every frame.
            if (_anyStageInputs)
            {
                return;
            }

            var stageEvent = new StageInput()
            {
                EventType = StageEventFlags.Hover,
                Part = NotesStrokeOrStagePart.Stage,
                StartHit = _lastTypeHit,
                StartTime = now,
                StartLocation = eventLocation,
                Location = eventLocation,
                Time = now,
                Hit = _lastTypeHit,
                IsComplete = true
            };

            _anyStageInputs = true;
            _Forensics_StageInput(stageEvent);
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (NoteGenerationState.IsNoteGenerationPendingConfirmation)
            {
                NoteWindows.Generation.PendingResult?.Confirmation?.Dismiss();
                return;
            }

            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            // Capture keeps moves and the release coming here while the pointer is dragged outside
            // the element.
            CaptureMouse();
            var eventLocation = _GetMouseLocation();

            var now = DateTime.UtcNow;
            var typeHit = _model.HitTest(eventLocation, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage);

            _mouseDownEventStageEvent = new StageInput
            {
                EventType = StageEventFlags.Primary,
                Part = NotesStrokeOrStagePart.Stage, 
                StartHit = typeHit,
                StartTime = now,
                StartLocation = eventLocation,
                Location = eventLocation,
                Time = now,
                Hit = typeHit
            };

            // The modifiers must match exactly: Ctrl alone gives PrimaryControl and Alt alone
            // gives PrimaryAlt; any combination, such as Ctrl+Shift, stays Primary.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                _mouseDownEventStageEvent.EventType = StageEventFlags.PrimaryControl;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Alt)
            {
                _mouseDownEventStageEvent.EventType = StageEventFlags.PrimaryAlt;
            }

            _isMouseDown = true;
            _lastWindowedEvent = now;
            _Forensics_StageInput(_mouseDownEventStageEvent);
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            ReleaseMouseCapture();

            if (_mouseDownEventStageEvent != null)
            {
                PointF eventLocation = _GetMouseLocation();

                var now = DateTime.UtcNow;
                var upEvent = new StageInput(_mouseDownEventStageEvent)
                {
                    Location = eventLocation,
                    Time = now,
                    Hit = _model.HitTest(eventLocation, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage),
                    IsComplete = true
                };

                // Shift is checked only at release, and only Shift alone turns the completed event
                // into PrimaryShift.
                if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    upEvent.EventType = StageEventFlags.PrimaryShift;
                }
                _Forensics_StageInput(upEvent);

                _mouseDownEventStageEvent = null;
                _isMouseDown = false;
            }
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            Point location = e.GetPosition(this);
            PointF eventLocation = new PointF((float)location.X, (float)location.Y);
            
            DateTime now = DateTime.UtcNow;
            object typeHit = _model.HitTest(eventLocation, StageEventFlags.WallpaperMove, NotesStrokeOrStagePart.Stage);
            PointF delta;
            StageEventFlags wallpaperInteraction;
            // With either Ctrl key down the wheel zooms by the same amount on both axes; otherwise
            // it moves the wallpaper vertically only.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                wallpaperInteraction = StageEventFlags.StageZoom;
                delta = new PointF(NOTES_WHEEL_INERTIA_ZOOM * e.Delta, NOTES_WHEEL_INERTIA_ZOOM * e.Delta);
            }
            else
            {
                wallpaperInteraction = StageEventFlags.WallpaperMove;
                delta = new PointF(0, NOTES_WHEEL_INERTIA * e.Delta);
            }

            StageInput stageEvent = new StageInput
            {
                EventType = wallpaperInteraction,
                Part = NotesStrokeOrStagePart.Stage,
                StartHit = typeHit,
                StartTime = now,
                StartLocation = delta,
                Location = delta,
                Time = now,
                Hit = typeHit,
                IsComplete = true,
            };
            
            _Forensics_StageInput(stageEvent);
        }

        private void _Forensics_StageInput(StageInput _stageInput)
        {
            // All mouse and timer input funnels through here before it reaches the controller.
            var window = Window.GetWindow(this);
            if (window == null)
            {
                _Logger.Warn(LogMessage.Format(DeObfuscate("`L]W'-p#1E\u000B\u0016\u000E¡øîäøÊß\u0092Î©©ªº«Ã\u008C\u009E\u008A Tzt{F|X]Hhm\u001D<\u000C\u0006\u0002\u001E\u0010â¬úôÑÝÛ\u0096Ø²®¼\u00ADÀ", "m\u0090ÑV\u008F") + $"{_stageInput.EventType}" + DeObfuscate("E", "bá\u009E\u0088ñúÀW¹")));
                return;
            }

            // While the window cannot take stage input, a NonInput event is sent in place of the
            // event, which is dropped.
            if (!window.IsActive || ModalState.IsModalOpen || NoteGenerationState.ActiveRequestCount > 0 ||
                NoteGenerationState.IsNoteGenerationInProgress || NoteGenerationState.IsNoteGenerationPendingConfirmation)
            {
                OnNonInputTimerTick();
                return;
            }

            Panel wallpaper = window.Content as Panel;
            // Looks at most three panel levels deep under the window content for a menu.
            Menu source = _FindMenuFromRoot(wallpaper, 3);
            if (source != null)
            {
                // If there are menu items open, no need to do anything
                if (source.Items.Cast<MenuItem>().Any(i => i.IsSubmenuOpen))
                {
                    OnNonInputTimerTick();
                    return;
                }
            }

            try
            {
                // A controller exception is logged and not rethrown, so the WPF event handler or
                // render callback keeps running.
                _stageController.ProcessInput(_stageInput, false);
            }
            catch (Exception ex)
            {
                _Logger.Error(LogMessage.Format($"{ex}"));
            }

            // Only a completed hover leaves _anyStageInputs as it is; every other input re-arms
            // the out-of-bounds hover.
            if (_stageInput.EventType != StageEventFlags.Hover ||
                _stageInput.IsComplete == false)
            {
                _anyStageInputs = false;
            }

            _nonInputTimerInput = _stageInput;
        }

        /// <summary>
        /// Depth-first search returning the first Menu found. With tries 3, a menu can be a direct
        /// child of root or sit inside up to two nested panels; a panel reached with tries 1 is
        /// searched with 0 and yields null.
        /// </summary>
        private Menu _FindMenuFromRoot(Panel root, int tries)
        {
            if (tries == 0)
            {
                return null;
            }

            if (root.Children.Count > 0)
            {
                foreach (UIElement child in root.Children)
                {
                    if (child is Panel panel)
                    {
                        Menu retVal = _FindMenuFromRoot(panel, tries - 1);
                        if (retVal != null)
                        {
                            return retVal;
                        }
                    }

                    var menuItem = child as Menu;
                    if (menuItem != null)
                    {
                        return menuItem;
                    }
                }
            }

            return null;
        }

        private void _OnTimerTick()
        {
            if (_touchPoints.Values.Count > 0)
            {
                return;
            }

            var now = DateTime.UtcNow;
            
            // Within 0.5 s of a real move or press while the button is down, the real events are
            // enough, so nothing is synthesized.
            if (now.Subtract(_lastWindowedEvent).TotalSeconds < 0.5 && _isMouseDown)
            {
                return;
            }

            // The floating note counts only if its WPF window is active, and the focused note must
            // belong to this view's controller; both are required for hover to be sent from the
            // timer.
            var isNoteTopMost = NoteWindows.FloatingNoteWindow != null && 
                                ((Xwt.WPFBackend.WindowBackend)NoteWindows.FloatingNoteWindow.WindowBackend).Window.IsActive;
            var isNoteFocused = NoteWindows.FocusedNote != null &&
                NoteWindows.FocusedNote.StageController == _stageController;

            var eventLocation = _GetMouseLocation();

            // The pointer is outside the element: the last target gets a closing hover, the hover
            // memory is cleared so re-entry counts as a change, and a NonInput event is sent.
            if (eventLocation.X < 0 || eventLocation.Y < 0 || eventLocation.X > RenderSize.Width || eventLocation.Y > RenderSize.Height)
            {
                _Forensics_DrawHandle(eventLocation, now);
                _lastTypeHit = null;
                OnNonInputTimerTick();
                return;
            }

            // A held button re-sends the drag at the current position every frame, so edge
            // auto-scroll or hits that change under a still pointer keep updating.
            if (_isMouseDown)
            {
                var stageEvent = new StageInput(_mouseDownEventStageEvent);
                stageEvent.Location = eventLocation;
                stageEvent.Time = now;
                stageEvent.Hit = _model.HitTest(eventLocation, StageEventFlags.Primary, NotesStrokeOrStagePart.Stage);
                _Forensics_StageInput(stageEvent);
            }
            else if (isNoteTopMost && isNoteFocused)
            {
                var stageEvent = new StageInput();
                stageEvent.StartLocation = eventLocation;
                stageEvent.StartTime = now;
                stageEvent.StartHit = _model.HitTest(eventLocation, StageEventFlags.Hover, NotesStrokeOrStagePart.Stage);
                stageEvent.Part = NotesStrokeOrStagePart.Stage;
                stageEvent.Location = eventLocation;
                stageEvent.Time = now;
                stageEvent.Hit = stageEvent.StartHit;
                stageEvent.EventType = StageEventFlags.Hover;

                _Forensics_MouseUp(eventLocation, now, stageEvent.StartHit);
                _Forensics_StageInput(stageEvent);
                _lastTypeHit = stageEvent.StartHit;
            }
        }

        private PointF _GetMouseLocation()
        {
            // Read from the Mouse device relative to this element, so it also works outside mouse
            // events and can fall outside the element's bounds.
            Point mouseLocation = Mouse.GetPosition(this);
            return new PointF((float)mouseLocation.X, (float)mouseLocation.Y);
        }

        void TargetRendering(object sender, EventArgs e)
        {
            // A render is also forced when the controller reports one pending, in addition to the
            // ForcedRenderHandler and DPI-change flags.
            if (_stageController.IsRenderPending())
            {
                _forceRenderOnTick = true;
            }

            // Input is synthesized before painting, so a render it triggers can be drawn in the
            // same frame.
            _OnTimerTick();

            if (_forceRenderOnTick)
            {
                // The flag is cleared before Paint, so a request raised during painting causes
                // another paint on the next frame.
                _forceRenderOnTick = false;
                Paint();
            }
        }

        protected override void OnDpiChanged(DpiScale oldDpiScaleInfo, DpiScale newDpiScaleInfo)
        {
            base.OnDpiChanged(oldDpiScaleInfo, newDpiScaleInfo);
            // Only the horizontal scale is used; the flag below repaints at the new DPI.
            _model.DpiScale = (float)newDpiScaleInfo.DpiScaleX;
            
            _forceRenderOnTick = true;
        }

        public void Detach()
        {
            // CompositionTarget.Rendering is a static event and keeps this view alive and ticking
            // until it is removed here.
            CompositionTarget.Rendering -= TargetRendering;
        }
    }
}
