/*
 * Turns raw touch lists into pointer interactions for a stage controller, one object at a time:
 * single-finger taps, drags, scrolls and long presses, two-finger pans and zooms, and a decaying
 * fling after lift. TouchesBegan, TouchesMoved and TouchesEnded drive the state, while
 * CheckLongPress and UpdateInertia are meant to be polled between them. All of them share the
 * fields below, so the begin, move, end order matters. Each target comes from a lookup on
 * _hitTester, and each result is passed to the controller's single method with false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio._x__x_xxxxx__xxx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
    public class TouchGestureHandler
    {
        /// <summary>
        /// Zoom starts once the finger spacing has changed by more than 6% either way from the
        /// start of the pinch; the lower bound is written as a literal -0.06 in HandlePinch.
        /// </summary>
        private const float PinchThreshold = 0.06f;

        /// <summary>
        /// Holds the two-finger mode until TouchesEnded. Once a pinch becomes Pan it can never
        /// zoom, and once it becomes Zoom it can never pan.
        /// </summary>
        private enum TwoFingerMode
        {
            None,
            Pan,
            Zoom
        }

        private TwoFingerMode _twoFingerMode = TwoFingerMode.None;

        private _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x _hitTester;

        private _x__x_xxxxx__xxx_xx.IStageController _stageController;

        private _x__x_xxxxx__xxx_xx.PointerInteraction _currentGesture;

        /// <summary>
        /// Last single-finger point. Null while two fingers are down or no touch is active, which
        /// gates both CheckLongPress and UpdateInertia.
        /// </summary>
        private PointF? _lastTouchPoint = null;

        private PointF? _touchStartPoint = null;

        /// <summary>
        /// Set once a move goes more than DragThreshold from _touchStartPoint. It moves the gesture
        /// from tap updates to scroll or drag handling and suppresses the lift-time drag pair.
        /// </summary>
        private bool _movedBeyondThreshold = false;

        private bool _isScrolling = false;

        /// <summary>
        /// Previous and initial finger spacing. Zoom detection compares against the initial value,
        /// while the zoom amount is taken against the previous one.
        /// </summary>
        private float? _lastPinchDistance = null;

        private float? _initialPinchDistance = null;

        private PointF? _lastPinchCenter = null;

        /// <summary>
        /// Used for both single-finger moves and two-finger pans. CheckLongPress fires only while
        /// the start time is still null.
        /// </summary>
        private PointF? _panStartPoint = null;

        private DateTime? _panStartTime = null;

        private const float InertiaDecay = 0.95f;

        /// <summary>
        /// Holds the last single-finger move point, or (0,0) after TouchesBegan. During a fling
        /// UpdateInertia advances it by the velocity each step.
        /// </summary>
        private PointF _inertiaPosition = new PointF(0f, 0f);

        private PointF _inertiaStartPoint;

        private DateTime _inertiaStartTime;

        /// <summary>
        /// Target from the last scroll lookup, which the fling's drags carry as their start and end
        /// data.
        /// </summary>
        private object _lastHitTarget = null;

        /// <summary>
        /// Read from the hit tester on every access, so changes there take effect immediately.
        /// </summary>
        private float DragThreshold => _hitTester._xxxxxxx_x__x__xx_xx_xx;

        public static readonly double FrameInterval = 0.016;

        private static double LongPressMilliseconds = 500.0;

        /// <summary>
        /// Per-step fling offset, set at lift from the last move and decayed by InertiaDecay in
        /// UpdateInertia.
        /// </summary>
        private PointF _inertiaVelocity = new PointF(0f, 0f);

        public TouchGestureHandler(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x hitTester, _x__x_xxxxx__xxx_xx.IStageController stageController)
        {
            _stageController = stageController;
            _hitTester = hitTester;
        }

        /// <summary>
        /// Averages exactly two touch positions, for example (0,0) and (10,4) give (5,2). Any other
        /// count throws.
        /// </summary>
        private PointF GetCenter(IReadOnlyList<ValuedPoint> touches)
        {
            if (touches.Count != 2)
            {
                throw new ArgumentException(DecodeString("oJB~!%&<\u0012]N0\u0004óïòìúÂ\u008DÑÃ£ª¤»§Å\u0098\u0084\u0095\"}\u007Fb}MI@", "ää)5>\u001C%Þa\u0012æ"));
            }
            PointF result = new PointF(0f, 0f);
            foreach (ValuedPoint item in touches)
            {
                result = new PointF(result.X + item._xxx__xx_x_xxx_xxx_xxx.X, result.Y + item._xxx__xx_x_xxx_xxx_xxx.Y);
            }
            return new PointF(result.X / 2f, result.Y / 2f);
        }

        /// <summary>
        /// Straight-line distance between two touch positions, for example (0,0) and (3,4) give 5.
        /// Any other count throws.
        /// </summary>
        private float GetDistance(IReadOnlyList<ValuedPoint> touches)
        {
            if (touches.Count != 2)
            {
                throw new ArgumentException(DecodeString("ñØ°\u008F»¸\u008D\u0082\u009A\u0090\u008E>+WaPBMAY'j4 >\u0005\u0019\u0018\u0002¢ýçø¾ÑÃÆÙ©\u00AD¼", "J\u009A\u0089H2^+ïS]"));
            }
            ValuedPoint first = null;
            ValuedPoint second = null;
            // With exactly two items, the first goes to first and the second to second.
            foreach (ValuedPoint item in touches)
            {
                if (first == null)
                {
                    first = item;
                }
                else
                {
                    second = item;
                }
            }
            PointF pointF = new PointF(first._xxx__xx_x_xxx_xxx_xxx.X - second._xxx__xx_x_xxx_xxx_xxx.X, first._xxx__xx_x_xxx_xxx_xxx.Y - second._xxx__xx_x_xxx_xxx_xxx.Y);
            return (float)Math.Sqrt(pointF.X * pointF.X + pointF.Y * pointF.Y);
        }

        /// <summary>
        /// Turns the current touches into a fresh pinch. Single-finger state is cleared so
        /// CheckLongPress and single-finger moves stop acting. Center and spacing are recorded as
        /// both the last and the starting values. _twoFingerMode is left unchanged.
        /// </summary>
        private void BeginPinch(IReadOnlyList<ValuedPoint> touches, DateTime time)
        {
            _lastTouchPoint = null;
            _touchStartPoint = null;
            _movedBeyondThreshold = false;
            _currentGesture = null;
            _lastPinchCenter = GetCenter(touches);
            // The pan origin starts at the pinch center. HandleTwoFingerPan measures the pan
            // against it and moves it to the center once panning begins.
            _panStartPoint = _lastPinchCenter;
            _lastPinchDistance = GetDistance(touches);
            _initialPinchDistance = _lastPinchDistance;
            _panStartTime = time;
            _inertiaVelocity = new PointF(0f, 0f);
        }

        public void TouchesBegan(IReadOnlyList<ValuedPoint> touches)
        {
            int count = touches.Count;
            // Three or more touches are ignored here, and so are they in the move and end
            // handlers.
            if (count > 2)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            if (count == 2)
            {
                BeginPinch(touches, now);
                // The spacing equals the one just recorded, so no zoom starts here. HandlePinch
                // returns true once BeginPinch has set the distances, so the pan check always
                // runs, with zero travel.
                float num = GetDistance(touches);
                if (HandlePinch(num, now))
                {
                    HandleTwoFingerPan(_lastPinchCenter.Value, now);
                }
                return;
            }
            ValuedPoint touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }
            PointF value = new PointF(touch._xxx__xx_x_xxx_xxx_xxx.X, touch._xxx__xx_x_xxx_xxx_xxx.Y);
            _lastTouchPoint = value;
            _touchStartPoint = value;
            _movedBeyondThreshold = false;
            _isScrolling = false;
            _inertiaVelocity = new PointF(0f, 0f);
            _lastHitTarget = null;
            _inertiaPosition = new PointF(0f, 0f);
            // The first lookup result becomes both the start and end data of the new gesture.
            object obj = _hitTester.__x___x_xxxxxxxxxx_____(value, InteractionKind.Drag, ___xxx_x__xx_x_xx__x__.Touch);
            _currentGesture = new _x__x_xxxxx__xxx_xx.PointerInteraction
            {
                Kind = InteractionKind.Tap,
                Device = ___xxx_x__xx_x_xx__x__.Touch,
                StartData = obj,
                StartTime = now,
                StartPoint = value,
                CurrentPoint = value,
                EndTime = now,
                EndData = obj
            };
            // A touch that lands on this target type starts as a Drag, so moves and lift take the
            // drag paths right away.
            if (obj is _x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x__xxx__x_x__xx_x_xxxxx)
            {
                _currentGesture.Kind = InteractionKind.Drag;
            }
            _stageController._x____x____xxx_x____xxx_(_currentGesture, false);
        }

        private void HandleTwoFingerPan(PointF center, DateTime time)
        {
            // Pan starts when the helper's measure between the pan origin and the center exceeds a
            // quarter of DragThreshold. The origin and start time are then moved to that center,
            // so the first pan drag begins where panning was detected.
            if (_twoFingerMode == TwoFingerMode.None && _panStartPoint.HasValue && _x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx._x_xxxx_____xx__x_xxx_(_panStartPoint.Value, center) > DragThreshold / 4f)
            {
                _twoFingerMode = TwoFingerMode.Pan;
                _panStartTime = time;
                _panStartPoint = center;
            }
            if (_twoFingerMode != TwoFingerMode.Pan)
            {
                return;
            }
            object obj = _hitTester.__x___x_xxxxxxxxxx_____(center, InteractionKind.Drag, ___xxx_x__xx_x_xx__x__.Touch);
            // A pan drag is sent only when the lookup at the center finds this target type. Other
            // targets get nothing.
            if (obj is _x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__xx_x_xx___x___x_xx____ && _panStartPoint.HasValue && _panStartTime.HasValue)
            {
                _stageController._x____x____xxx_x____xxx_(new _x__x_xxxxx__xxx_xx.PointerInteraction
                {
                    Kind = InteractionKind.Drag,
                    EndTime = time,
                    StartTime = _panStartTime.Value,
                    CurrentPoint = center,
                    StartPoint = _panStartPoint.Value,
                    Device = ___xxx_x__xx_x_xx__x__.Touch,
                    StartData = obj,
                    EndData = obj
                }, false);
            }
        }

        /// <summary>
        /// Returns false only when no pinch has been started. Otherwise it returns true, whether or
        /// not a zoom was sent, and the callers use that to run the pan check.
        /// </summary>
        private bool HandlePinch(float distance, DateTime time)
        {
            if (!_lastPinchDistance.HasValue || !_initialPinchDistance.HasValue)
            {
                return false;
            }
            float num = 0f;
            // The spacing test reads the previous distance, and a Pan pinch skips detection
            // entirely, so num stays 0.
            if (_twoFingerMode != TwoFingerMode.Pan && Math.Abs(_lastPinchDistance.Value) > 0.005f)
            {
                // Example: initial 100 and current 107 give 0.07, which starts Zoom. With a
                // previous spacing of 104 the step is 107/104-1, about 0.029. Back inside 94 to
                // 106 the step is 0, and nothing is sent even in Zoom mode.
                float num2 = distance / _initialPinchDistance.Value - 1f;
                if (num2 > PinchThreshold || num2 < -0.06f)
                {
                    _twoFingerMode = TwoFingerMode.Zoom;
                    num = distance / _lastPinchDistance.Value - 1f;
                }
                else
                {
                    num = 0f;
                }
            }
            // The step goes out in both coordinates of CurrentPoint, with a zero StartPoint and no
            // data.
            if (_twoFingerMode == TwoFingerMode.Zoom && Math.Abs(num) > 0.005f)
            {
                _stageController._x____x____xxx_x____xxx_(new _x__x_xxxxx__xxx_xx.PointerInteraction
                {
                    Kind = InteractionKind.Zoom,
                    EndTime = time,
                    StartTime = time,
                    CurrentPoint = new PointF(num, num),
                    StartPoint = new PointF(0f, 0f),
                    Device = ___xxx_x__xx_x_xx__x__.Touch,
                    StartData = null,
                    EndData = null
                }, false);
            }
            return true;
        }

        /// <summary>
        /// Sends fling drags only after a lift has reset the gesture and no touch is active. Each
        /// call moves _inertiaPosition by the velocity from before decay. Example: a velocity of
        /// (20,0) sends 58 drags, because 20*0.95^58 is about 1.02 and 20*0.95^59 is about 0.97.
        /// </summary>
        public void UpdateInertia()
        {
            if (!_lastTouchPoint.HasValue && _currentGesture == null)
            {
                bool flag = true;
                PointF pointF = _inertiaVelocity;
                _inertiaVelocity.X *= InertiaDecay;
                _inertiaVelocity.Y *= InertiaDecay;
                // Stops once both components fall below 1 after decay. The velocity is not
                // cleared, and the next TouchesBegan zeroes it.
                if (Math.Abs(_inertiaVelocity.X) < 1f && Math.Abs(_inertiaVelocity.Y) < 1f)
                {
                    flag = false;
                }
                if (flag)
                {
                    DateTime now = DateTime.UtcNow;
                    _inertiaPosition = new PointF(_inertiaPosition.X + pointF.X, _inertiaPosition.Y + pointF.Y);
                    _stageController._x____x____xxx_x____xxx_(new _x__x_xxxxx__xxx_xx.PointerInteraction
                    {
                        Kind = InteractionKind.Drag,
                        EndTime = now,
                        StartTime = _inertiaStartTime,
                        CurrentPoint = _inertiaPosition,
                        StartPoint = _inertiaStartPoint,
                        Device = ___xxx_x__xx_x_xx__x__.Touch,
                        StartData = _lastHitTarget,
                        EndData = _lastHitTarget
                    }, false);
                }
            }
        }

        /// <summary>
        /// Promotes a resting single touch to a Drag after 500 ms. The check reads
        /// DurationMilliseconds on a copy whose EndTime is now.
        /// </summary>
        public void CheckLongPress()
        {
            // SecondaryFlag is set on the promoted gesture, so this check fires at most once per
            // touch.
            if (!_lastTouchPoint.HasValue || _currentGesture == null || _currentGesture.SecondaryFlag || _isScrolling)
            {
                return;
            }
            // _panStartTime is still null until a move passes the threshold, so a finger that has
            // wandered can't long-press.
            if (!_panStartTime.HasValue)
            {
                PointF value = _lastTouchPoint.Value;
                _x__x_xxxxx__xxx_xx.PointerInteraction val = new _x__x_xxxxx__xxx_xx.PointerInteraction(_currentGesture);
                DateTime now = DateTime.UtcNow;
                object obj = _hitTester.__x___x_xxxxxxxxxx_____(value, _currentGesture.Kind, ___xxx_x__xx_x_xx__x__.Touch);
                val.Kind = _currentGesture.Kind;
                val.Device = ___xxx_x__xx_x_xx__x__.Touch;
                val.EndTime = now;
                val.EndData = obj;
                val.CurrentPoint = value;
                val.PrimaryFlag = false;
                val.SecondaryFlag = true;
                val.StartData = obj;
                if (val.DurationMilliseconds > LongPressMilliseconds)
                {
                    val.Kind = InteractionKind.Drag;
                    // Storing the Drag copy sends later moves and the lift down the drag paths,
                    // which also skips fling setup.
                    _currentGesture = val;
                    _stageController._x____x____xxx_x____xxx_(val, false);
                }
            }
        }

        /// <summary>
        /// Two touches update the pinch and pan. One touch continues the current gesture as a tap
        /// update, a scroll or a drag, depending on its kind and how far it has travelled.
        /// </summary>
        public void TouchesMoved(IReadOnlyList<ValuedPoint> touches)
        {
            int count = touches.Count;
            if (count > 2)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            if (count == 2)
            {
                // Starts a pinch when a second finger joins without a two-touch TouchesBegan.
                if (!_lastPinchDistance.HasValue || !_lastPinchCenter.HasValue)
                {
                    BeginPinch(touches, now);
                }
                PointF pointF = GetCenter(touches);
                float num = GetDistance(touches);
                if (HandlePinch(num, now))
                {
                    HandleTwoFingerPan(pointF, now);
                }
                // Saved only after HandlePinch runs, so the zoom step compares against the
                // previous move's spacing.
                _lastPinchDistance = num;
                _lastPinchCenter = pointF;
                return;
            }
            ValuedPoint touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }
            // Single moves are dropped when no gesture exists, for example after BeginPinch
            // cleared it.
            if (_currentGesture == null)
            {
                return;
            }
            PointF position = touch._xxx__xx_x_xxx_xxx_xxx;
            // Each move records its point in _inertiaPosition, and TouchesEnded derives the fling
            // velocity from it.
            PointF point = (_inertiaPosition = new PointF(position.X, touch._xxx__xx_x_xxx_xxx_xxx.Y));
            _x__x_xxxxx__xxx_xx.PointerInteraction val = new _x__x_xxxxx__xxx_xx.PointerInteraction(_currentGesture);
            object target;
            // Drag gestures skip threshold and delta tracking, so _lastTouchPoint keeps its older
            // value.
            if (_currentGesture.Kind == InteractionKind.Drag)
            {
                target = _hitTester.__x___x_xxxxxxxxxx_____(point, InteractionKind.Drag, ___xxx_x__xx_x_xx__x__.Touch);
                val.Kind = InteractionKind.Drag;
                val.Device = ___xxx_x__xx_x_xx__x__.Touch;
                val.EndTime = now;
                val.EndData = target;
                val.CurrentPoint = point;
                val.PrimaryFlag = false;
                _stageController._x____x____xxx_x____xxx_(val, false);
                return;
            }
            if (_touchStartPoint.HasValue)
            {
                PointF value = _touchStartPoint.Value;
                PointF pointF5 = new PointF(point.X - value.X, point.Y - value.Y);
                // Compares squared lengths. With a threshold of 10 a move of (6,8) is exactly 100
                // and does not count.
                if (pointF5.X * pointF5.X + pointF5.Y * pointF5.Y > DragThreshold * DragThreshold)
                {
                    _movedBeyondThreshold = true;
                }
            }
            // Delta since the previous move, sent as the scroll amount.
            PointF delta = new PointF(0f, 0f);
            if (_lastTouchPoint.HasValue)
            {
                PointF value2 = _lastTouchPoint.Value;
                delta = new PointF(point.X - value2.X, point.Y - value2.Y);
            }
            _lastTouchPoint = point;
            // Below the threshold the gesture is resent with the new point and its original
            // target.
            if (!_isScrolling && !_movedBeyondThreshold)
            {
                val.CurrentPoint = point;
                val.EndTime = now;
                val.EndData = val.StartData;
                _stageController._x____x____xxx_x____xxx_(val, false);
                return;
            }
            if (!_panStartTime.HasValue)
            {
                _panStartTime = now;
            }
            // After the threshold, or once scrolling has started, every move does a scroll lookup.
            // The result is kept for the fling.
            object obj = _hitTester.__x___x_xxxxxxxxxx_____(point, InteractionKind.Scroll, ___xxx_x__xx_x_xx__x__.Touch);
            _lastHitTarget = obj;
            // Hitting this type latches _isScrolling and sends the per-move delta as a Scroll.
            if (obj != null && obj is _x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.______x__x_x_xx_____x_)
            {
                _isScrolling = true;
                val.Kind = InteractionKind.Scroll;
                val.EndData = obj;
                val.StartPoint = new PointF(0f, 0f);
                val.CurrentPoint = delta;
                val.EndTime = now;
                val.Device = ___xxx_x__xx_x_xx__x__.Touch;
                _stageController._x____x____xxx_x____xxx_(val, false);
            }
            else
            {
                // Other targets get a drag from the touch start point, but only for this type.
                if (!(obj is _x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__xx_x_xx___x___x_xx____) || !_touchStartPoint.HasValue || !_panStartTime.HasValue)
                {
                    return;
                }
                _stageController._x____x____xxx_x____xxx_(new _x__x_xxxxx__xxx_xx.PointerInteraction
                {
                    Kind = InteractionKind.Drag,
                    EndTime = now,
                    StartTime = _panStartTime.Value,
                    CurrentPoint = point,
                    StartPoint = _touchStartPoint.Value,
                    Device = ___xxx_x__xx_x_xx__x__.Touch,
                    StartData = obj,
                    EndData = obj
                }, false);
            }
        }

        /// <summary>
        /// Clears all pinch state and the mode even when two fingers lift. It then finishes the
        /// first listed touch as a drag, or as a tap plus a short drag pair and a possible fling.
        /// </summary>
        public void TouchesEnded(IReadOnlyList<ValuedPoint> touches)
        {
            if (touches.Count > 2)
            {
                return;
            }
            _lastPinchCenter = null;
            _lastPinchDistance = null;
            _initialPinchDistance = null;
            _twoFingerMode = TwoFingerMode.None;
            ValuedPoint touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            PointF pointF = new PointF(touch._xxx__xx_x_xxx_xxx_xxx.X, touch._xxx__xx_x_xxx_xxx_xxx.Y);
            // A Drag, including a promoted long press, ends with PrimaryFlag true and returns
            // before the tap and fling logic.
            if (_currentGesture != null && _currentGesture.Kind == InteractionKind.Drag)
            {
                _x__x_xxxxx__xxx_xx.PointerInteraction endedGesture = new _x__x_xxxxx__xxx_xx.PointerInteraction(_currentGesture);
                object obj = _hitTester.__x___x_xxxxxxxxxx_____(pointF, InteractionKind.Drag, ___xxx_x__xx_x_xx__x__.Touch);
                endedGesture.Kind = InteractionKind.Drag;
                endedGesture.Device = ___xxx_x__xx_x_xx__x__.Touch;
                endedGesture.EndTime = now;
                endedGesture.EndData = obj;
                endedGesture.CurrentPoint = pointF;
                endedGesture.PrimaryFlag = true;
                _stageController._x____x____xxx_x____xxx_(endedGesture, false);
                ResetGesture();
                return;
            }
            // A tap end goes out whenever the gesture had a start target, even after the finger
            // has moved.
            if (_currentGesture != null && _currentGesture.StartData != null)
            {
                _x__x_xxxxx__xxx_xx.PointerInteraction endedTap = new _x__x_xxxxx__xxx_xx.PointerInteraction(_currentGesture);
                endedTap.CurrentPoint = pointF;
                endedTap.EndTime = now;
                endedTap.EndData = endedTap.StartData;
                endedTap.PrimaryFlag = true;
                endedTap.Kind = InteractionKind.Tap;
                endedTap.Device = ___xxx_x__xx_x_xx__x__.Touch;
                _stageController._x____x____xxx_x____xxx_(endedTap, false);
            }
            // For a touch that stayed inside the threshold, a target at the lift point gets two
            // drags on one instance. The first has PrimaryFlag false, and the second is changed to
            // end 20 ms later with PrimaryFlag true.
            if (!_movedBeyondThreshold)
            {
                object obj2 = _hitTester.__x___x_xxxxxxxxxx_____(pointF, InteractionKind.Drag, ___xxx_x__xx_x_xx__x__.Touch);
                if (obj2 != null)
                {
                    _x__x_xxxxx__xxx_xx.PointerInteraction val = new _x__x_xxxxx__xxx_xx.PointerInteraction
                    {
                        CurrentPoint = pointF,
                        StartPoint = pointF,
                        EndTime = now,
                        StartTime = now,
                        EndData = obj2,
                        StartData = obj2,
                        Kind = InteractionKind.Drag,
                        PrimaryFlag = false,
                        Device = ___xxx_x__xx_x_xx__x__.Touch
                    };
                    _stageController._x____x____xxx_x____xxx_(val, false);
                    val.EndTime = val.StartTime.AddMilliseconds(20.0);
                    val.PrimaryFlag = true;
                    _stageController._x____x____xxx_x____xxx_(val, false);
                }
            }
            // A positive coordinate in _inertiaPosition means at least one single-finger move
            // happened, since TouchesBegan zeroed it.
            if (_touchStartPoint.HasValue && (_inertiaPosition.X > 0f || _inertiaPosition.Y > 0f))
            {
                // Velocity is the gap between the last move and the lift point, which becomes the
                // first fling step.
                _inertiaVelocity = new PointF(pointF.X - _inertiaPosition.X, pointF.Y - _inertiaPosition.Y);
                // Steps no longer than DragThreshold are discarded, so small lifts don't fling.
                if (_inertiaVelocity.X * _inertiaVelocity.X + _inertiaVelocity.Y * _inertiaVelocity.Y > DragThreshold * DragThreshold)
                {
                    _inertiaStartPoint = _touchStartPoint.Value;
                    // _panStartTime is set once a move passes the threshold. A flick whose moves
                    // never did takes the lift time instead.
                    _inertiaStartTime = _panStartTime ?? now;
                }
                else
                {
                    _inertiaVelocity = new PointF(0f, 0f);
                }
            }
            // Nulls the gesture and touch point, which lets UpdateInertia run. The fling fields
            // and _lastHitTarget are left set.
            ResetGesture();
        }

        private void ResetGesture()
        {
            _panStartPoint = null;
            _panStartTime = null;
            _currentGesture = null;
            _lastTouchPoint = null;
            _movedBeyondThreshold = false;
            _touchStartPoint = null;
            _isScrolling = false;
        }

        /// <summary>
        /// Adds the key's first four chars to make a base, so the key must hold at least four
        /// chars. Each char is XORed with (base + 7*index) mod 255, and running the result through
        /// again with the same key gives the input back.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)((uint)key[0] + (uint)key[1] + (uint)key[2] + (uint)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
