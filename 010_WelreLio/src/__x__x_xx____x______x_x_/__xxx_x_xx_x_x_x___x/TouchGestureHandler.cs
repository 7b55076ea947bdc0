/*
 * Turns one- and two-finger touch lists into gesture objects and hands each one to the stage
 * controller's `__xxxx_x___x__xx_xxxx_x_` method. Single touches become press, Pointer, Drag and
 * release gestures, and two touches become either a zoom or a pan. OnTouchesBegan, OnTouchesMoved
 * and OnTouchesEnded expect to be called in that order for each touch sequence, and they share the
 * fields below: start and last positions, threshold flags, pinch measurements and the gesture
 * being built. CheckLongPress and UpdateInertia are polled separately; the first upgrades a
 * resting press, and the second replays a decaying velocity that OnTouchesEnded leaves behind.
 * Each of the three touch entry points ignores lists of more than two touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using WelreLio.__xxx__x_x___x_xxx;
using WelreLio.__xxx__xx__x_x_x_x__.__xxx_xxxx_xxxxxx_;
using WelreLio.__xx____x____xxxx_____xx;
using WelreLio.__xx__xx___x__x_xx_x_x_x;
using WelreLio.__xx__x__xxxx_x__x__x__.__xxxxxxxx___xx__xxxxxx_x_;
using WelreLio.__xx__x__xxxx_x__x__x__.___x______xxxx___xxxx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;

/// <summary>
/// All touch state lives in instance fields, so a new sequence started through OnTouchesBegan
/// overwrites whatever the previous one left.
/// </summary>
public class TouchGestureHandler
    {
        /// <summary>
        /// Read from the hit tester on every access, so a change there applies at the next
        /// comparison; it gates the single-touch threshold, the inertia cut-off (both compared as
        /// squared lengths) and, divided by four, the start of a pinch pan.
        /// </summary>
        private float DragThreshold => _hitTester._x_x_x_x_xx_x______xx__;

        /// <summary>
        /// Velocity left by OnTouchesEnded for UpdateInertia to replay; zeroed when a single touch
        /// or pinch begins and when the release step is too small.
        /// </summary>
        private CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _inertiaVelocity =
            new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);

        /// <summary>
        /// Relative change of pinch spread against the spread at pinch start that switches a pinch
        /// into zoom: with a start spread of 100, a spread above 106 or below 94 starts zooming.
        /// </summary>
        private const float ZoomStartThreshold = 0.06f;
        /// <summary>
        /// Records whether pan or zoom has claimed the current pinch; once set it is kept until
        /// OnTouchesEnded, so the two never mix within one pinch.
        /// </summary>
        private TouchGestureHandler.PinchMode _pinchMode;
        private WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx _hitTester;
        private WelreLio.__xx____x____xxxx_____xx.IStageController _stageController;
        /// <summary>
        /// Built when a single touch begins; moves, long press and release work on copies of it,
        /// and while it is non-null UpdateInertia does nothing.
        /// </summary>
        private WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__ _currentGesture;
        /// <summary>
        /// Last and first single-touch positions; BeginPinch clears both, which rules out long
        /// press and inertia for a sequence that became a pinch.
        /// </summary>
        private System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx> _lastTouchPosition;
        private System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx> _touchStartPosition;
        /// <summary>
        /// Set once the finger has moved past DragThreshold from its start and kept until reset; it
        /// suppresses the press/release pair sent at the end.
        /// </summary>
        private bool _movedBeyondThreshold;
        /// <summary>
        /// Set once a drag target was found; it keeps CheckLongPress from firing for the rest of
        /// the sequence.
        /// </summary>
        private bool _dragStarted;
        /// <summary>
        /// Spread at the previous pinch update, used for the incremental zoom scale, next to the
        /// spread at pinch start used for the zoom start test.
        /// </summary>
        private System.Nullable<float> _lastPinchDistance;
        private System.Nullable<float> _initialPinchDistance;
        private System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx> _lastPinchCenter;
        private System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx> _panStartPosition;
        /// <summary>
        /// Set when a pinch starts, when pan is claimed, or when a single touch first crosses the
        /// threshold; its presence blocks CheckLongPress.
        /// </summary>
        private System.Nullable<System.DateTime> _gestureStartTime;
        /// <summary>
        /// Per-call decay of the inertia velocity: 20 becomes 19, then 18.05, and replay stops
        /// after about 59 calls, when both components fall below 1.
        /// </summary>
        private const float InertiaDamping = 0.95f;
        /// <summary>
        /// Last single-touch move position; UpdateInertia then advances it step by step, so
        /// replayed gestures continue from where the finger was.
        /// </summary>
        private CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _lastMovePosition;
        private CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _inertiaStartPosition;
        private System.DateTime _inertiaStartTime;
        /// <summary>
        /// Result of the last Drag hit test, reused as the target of every inertia gesture.
        /// </summary>
        private object _dragTarget;

        /// <summary>
        /// Only the two collaborators are stored, so pinch mode starts at None and all nullable
        /// state starts empty.
        /// </summary>
        public TouchGestureHandler(
            WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx hitTester,
            WelreLio.__xx____x____xxxx_____xx.IStageController stageController)
        {
            _stageController = stageController;
            _hitTester = hitTester;
        }

        /// <summary>
        /// Midpoint of exactly two touches, found by summing both positions and halving: touches at
        /// (0,0) and (10,4) give (5,2). Any other count throws.
        /// </summary>
        private CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx GetCenter(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__>
                touches)
        {
            if (touches.Count != 2)
            {
                throw new System.ArgumentException(
                    DecodeString("", ""));
            }

            var sum = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
            foreach (var touch in touches)
            {
                sum =
                    new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(sum._x_xxxxx__xx__x_xx__xx_ +
                                                                       touch.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_,
                        sum._xxx_xxxx___x_xx_xxx__x_ +
                        touch.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_);
            }

            return new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(sum._x_xxxxx__xx__x_xx__xx_ / 2f,
                sum._xxx_xxxx___x_xx_xxx__x_ / 2f);
        }

        /// <summary>
        /// Straight-line spread between exactly two touches; the loop puts the first entry in first
        /// and the last in second, so (0,0) and (3,4) give 5. Any other count throws.
        /// </summary>
        private float GetDistance(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__> touches)
        {
            if (touches.Count != 2)
            {
                throw new System.ArgumentException(
                    DecodeString("öÝË\u0082¤µ¶\u0087\u009D\u0095\u0085Ä&HlkGJDRZe)+;\u0002\u001C\u0003\u000F]ðüý¹ÔÈÛÖÔ¦¹",
                        "®[\u0014\u0093^"));
            }

            _x_xx_x___x_x__x_xxx_x__ first = null;
            _x_xx_x___x_x__x_xxx_x__ second = null;
            foreach (var touch in touches)
            {
                if (first == null)
                {
                    first = touch;
                }
                else
                {
                    second = touch;
                }
            }

            var delta = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                first.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_ -
                second.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_,
                first.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_ -
                second.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_);
            return (float)Math.Sqrt(
                (delta._x_xxxxx__xx__x_xx__xx_ * delta._x_xxxxx__xx__x_xx__xx_) +
                (delta._xxx_xxxx___x_xx_xxx__x_ * delta._xxx_xxxx___x_xx_xxx__x_));
        }

        /// <summary>
        /// Starts a pinch by clearing the single-touch positions and threshold flag, storing center
        /// and spread as both current and starting values, stamping the start time and dropping
        /// inertia. Pinch mode is left as it was.
        /// </summary>
        private void BeginPinch(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__> touches,
            System.DateTime time)
        {
            _lastTouchPosition =
                null;
            _touchStartPosition =
                null;
            _movedBeyondThreshold = false;
            _lastPinchCenter =
                new System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx>(GetCenter(
                    touches));
            _panStartPosition = _lastPinchCenter;
            _lastPinchDistance = new System.Nullable<float>(
                GetDistance(touches));
            _initialPinchDistance = _lastPinchDistance;
            _gestureStartTime = new System.Nullable<System.DateTime>(
                time);
            _inertiaVelocity = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
        }

        /// <summary>
        /// Two touches start a pinch; a single touch is hit-tested, stored as the current gesture
        /// in Press form, and sent.
        /// </summary>
        public void OnTouchesBegan(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__> touches)
        {
            var count = touches.Count;
            if (count > 2)
            {
                return;
            }

            var now = DateTime.UtcNow;
            if (count == 2)
            {
                BeginPinch(touches, now);
                // Measured right after BeginPinch, so it equals the starting spread: the change is
                // 0 and no zoom is sent, and the call mainly lets the pan check run.
                var distance = GetDistance(touches);
                if (HandlePinchZoom(distance, now))
                {
                    HandlePinchPan(_lastPinchCenter.Value, now);
                }

                return;
            }

            // An empty list ends here without changing any state.
            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            var position = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                touch.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_,
                touch.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_);
            _lastTouchPosition =
                new System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx>(position);
            _touchStartPosition =
                new System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx>(position);
            // Flags, inertia, drag target and last move are reset so nothing from a previous
            // sequence carries into this one.
            _movedBeyondThreshold = false;
            _dragStarted = false;
            _inertiaVelocity = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
            _dragTarget = null;
            _lastMovePosition = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                0f,
                0f);
            var target = _hitTester.____x________xxxxx__xx_(position,
                WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.Pointer,
                WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx.Touch);
            _currentGesture =
                new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                {
                    _x_x_x___x____x_xx_xx___ = WelreLio.__xx____x____xxxx_____xx
                        ._x_xxx_x_____x___xx_x__.Press,
                    ___xxx__x_xx__x__xxxxx__ = position,
                    _x__x_xxxx__xx__xxxxx_x_ = position,
                    _xxxxxxx_____xx__xxx_x_x = target,
                    _xxx__x_xxxxx___xxx__x_ = now,
                    ___xx_______x__x__xx_xx_ = now,
                    __x_xx________xx_xx_xx_ = WelreLio.__xx____x____xxxx_____xx
                        .___x_xx_x__xx__x_x___xxx.Touch,
                    _xx_xx__xx_xx____x__xxx_ = target
                };
            // A target of this type makes the touch Pointer from the start, which sends later
            // moves and the release through the Pointer branches.
            if (target is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x
                    .__xxx_x_______x_xx___x)
            {
                _currentGesture._x_x_x___x____x_xx_xx___ =
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.Pointer;
            }

            _stageController.__xxxx_x___x__xx_xxxx_x_(_currentGesture,
                false);
        }

        /// <summary>
        /// Pan mode is claimed only while no mode is set and the center has moved more than a
        /// quarter of DragThreshold from the pinch start (with a threshold of 20, more than 5);
        /// claiming it restarts the time and start point at the current center.
        /// </summary>
        private void HandlePinchPan(
            CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx center,
            System.DateTime time)
        {
            if (_pinchMode ==
                TouchGestureHandler.PinchMode.None
                && _panStartPosition.HasValue
                && WelreLio.__xx____x____xxxx_____xx._x____xxx___x__x___xxx._xx_xxxx_x_x_x__xx____x_(
                    _panStartPosition.Value,
                    center) > (DragThreshold / 4f))
            {
                _pinchMode = TouchGestureHandler
                    .PinchMode.Pan;
                _gestureStartTime = new System.Nullable<System.DateTime>(
                    time);
                _panStartPosition = new System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx>(
                    center);
            }

            // Once zoom has claimed the pinch, no pan gesture is ever sent.
            if (_pinchMode !=
                TouchGestureHandler.PinchMode.Pan)
            {
                return;
            }

            var target = _hitTester.____x________xxxxx__xx_(
                center,
                WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                    .Pointer,
                WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx.Touch);
            // Only a target of this type receives pan gestures; each spans from the pan start
            // point to the current center.
            if (target is WelreLio.__x__x_xx____x______x_x_
                .__xxx_x_xx_x_x_x___x._xxxxx__x_xx_xx__x_____x._____xx__x__xxx_x__ &&
                _panStartPosition.HasValue && _gestureStartTime.HasValue)
            {
                var gesture = new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                {
                    _x_x_x___x____x_xx_xx___ =
                        WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                            .Pointer,
                    ___xxx__x_xx__x__xxxxx__ = _panStartPosition.Value,
                    _x__x_xxxx__xx__xxxxx_x_ = center,
                    _xxxxxxx_____xx__xxx_x_x = target,
                    _xxx__x_xxxxx___xxx__x_ = time,
                    ___xx_______x__x__xx_xx_ = _gestureStartTime.Value,
                    __x_xx________xx_xx_xx_ = WelreLio.__xx____x____xxxx_____xx
                        .___x_xx_x__xx__x_x___xxx.Touch,
                    _xx_xx__xx_xx____x__xxx_ = target
                };
                _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
            }
        }

        /// <summary>
        /// Restores text by XOR: the seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7·i) mod 255, so applying it twice gives back the
        /// input. A seed of 300 masks index 0 with 45 and index 1 with 52. The key needs at least
        /// four characters.
        /// </summary>
        private static string DecodeString(string encoded,
            string key)
        {
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Returns false only before a pinch has been measured, and true otherwise, which lets the
        /// caller go on to the pan check even when no zoom was sent.
        /// </summary>
        private bool HandlePinchZoom(float distance,
            System.DateTime time)
        {
            if (!_lastPinchDistance.HasValue || !_initialPinchDistance.HasValue)
            {
                return false;
            }

            var scale = 0f;
            // Zoom is evaluated only while pan has not claimed the pinch; the guard on the
            // previous spread avoids dividing by a value near zero.
            if (_pinchMode !=
                TouchGestureHandler.PinchMode.Pan
                && Math.Abs(_lastPinchDistance.Value) > 0.005f)
            {
                // Total change since pinch start decides whether zoom starts, but the scale sent
                // is the step since the last update: start 100, last 104, now 107 gives change
                // 0.07, which starts zoom, and a scale of about 0.029.
                var change = distance / _initialPinchDistance.Value -
                    1f;
                if (change > ZoomStartThreshold || change < -0.06f)
                {
                    _pinchMode = TouchGestureHandler
                        .PinchMode.Zoom;
                    scale = (distance / _lastPinchDistance.Value) -
                            1f;
                }
                else
                {
                    // Inside the dead band nothing is sent, but a mode already set to Zoom stays.
                    scale = 0f;
                }
            }

            // Steps smaller than 0.005 in size are dropped.
            if (_pinchMode ==
                TouchGestureHandler.PinchMode.Zoom
                && Math.Abs(scale) > 0.005f)
            {
                // The scale goes into both components, with a zero start point and no target.
                WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__ gesture =
                    new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                    {
                        _x_x_x___x____x_xx_xx___ =
                            WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                                .Zoom,
                        ___xxx__x_xx__x__xxxxx__ =
                            new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f),
                        _x__x_xxxx__xx__xxxxx_x_ =
                            new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(scale, scale),
                        _xxxxxxx_____xx__xxx_x_x = null,
                        _xxx__x_xxxxx___xxx__x_ = time,
                        ___xx_______x__x__xx_xx_ = time,
                        __x_xx________xx_xx_xx_ = WelreLio.__xx____x____xxxx_____xx
                            .___x_xx_x__xx__x_x___xxx.Touch,
                        _xx_xx__xx_xx____x__xxx_ = null
                    };
                _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
            }

            return true;
        }

        /// <summary>
        /// After the finger lifts, each call sends a Pointer gesture moved by the undamped velocity
        /// and then damps the velocity; while any touch is active it does nothing.
        /// </summary>
        public void UpdateInertia()
        {
            if (_lastTouchPosition.HasValue || _currentGesture != null)
            {
                return;
            }

            var moving = true;
            // The step uses the velocity from before damping and the stop test uses the damped
            // value, so the last step sent is still above 1 in at least one component.
            var step = _inertiaVelocity;
            _inertiaVelocity._x_xxxxx__xx__x_xx__xx_ *= InertiaDamping;
            _inertiaVelocity._xxx_xxxx___x_xx_xxx__x_ *= InertiaDamping;
            // Once stopped, later calls keep damping but send nothing until a new release sets the
            // velocity again.
            if (Math.Abs(_inertiaVelocity._x_xxxxx__xx__x_xx__xx_) < 1f &&
                MathF.Abs(_inertiaVelocity._xxx_xxxx___x_xx_xxx__x_) < 1f)
            {
                moving = false;
            }

            if (moving)
            {
                var now = DateTime.UtcNow;
                _lastMovePosition =
                    new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                        _lastMovePosition._x_xxxxx__xx__x_xx__xx_ +
                        step._x_xxxxx__xx__x_xx__xx_,
                        _lastMovePosition._xxx_xxxx___x_xx_xxx__x_ +
                        step._xxx_xxxx___x_xx_xxx__x_);
                // Each inertia gesture spans from the touch start to the advanced position, is
                // timed from the recorded start, and aims at the last drag target.
                var gesture = new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                {
                    _x_x_x___x____x_xx_xx___ =
                        WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                            .Pointer,
                    _xxx__x_xxxxx___xxx__x_ = now,
                    ___xx_______x__x__xx_xx_ = _inertiaStartTime,
                    _x__x_xxxx__xx__xxxxx_x_ = _lastMovePosition,
                    ___xxx__x_xx__x__xxxxx__ = _inertiaStartPosition,
                    __x_xx________xx_xx_xx_ = WelreLio.__xx____x____xxxx_____xx
                        .___x_xx_x__xx__x_x___xxx.Touch,
                    _xxxxxxx_____xx__xxx_x_x = _dragTarget,
                    _xx_xx__xx_xx____x__xxx_ = _dragTarget
                };
                _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
            }
        }

        /// <summary>
        /// Applies only to a resting single touch that has no drag, no recorded start time and no
        /// long-press flag yet, and fires only once the copy's `__x__xx_xx_xx_xxxx___xx` exceeds
        /// LongPressDuration.
        /// </summary>
        public void CheckLongPress()
        {
            if (!_lastTouchPosition.HasValue || _currentGesture == null ||
                _currentGesture._xx_xxx_xx_xxx_x_x_x_ || _dragStarted)
            {
                return;
            }

            if (_gestureStartTime.HasValue)
            {
                return;
            }

            var position = _lastTouchPosition.Value;
            var gesture = new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__(
                _currentGesture);
            var now = DateTime.UtcNow;
            var target = _hitTester.____x________xxxxx__xx_(position,
                _currentGesture._x_x_x___x____x_xx_xx___,
                WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx.Touch);
            gesture._x_x_x___x____x_xx_xx___ = _currentGesture._x_x_x___x____x_xx_xx___;
            gesture.__x_xx________xx_xx_xx_ =
                WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx.Touch;
            gesture._xxx__x_xxxxx___xxx__x_ = now;
            gesture._xx_xx__xx_xx____x__xxx_ = target;
            gesture._x__x_xxxx__xx__xxxxx_x_ = position;
            gesture._xx_xx___xx__x_x_x__ = false;
            gesture._xx_xxx_xx_xxx_x_x_x_ = true;
            gesture._xxxxxxx_____xx__xxx_x_x = target;
            if (gesture.__x__xx_xx_xx_xxxx___xx > LongPressDuration)
            {
                gesture._x_x_x___x____x_xx_xx___ =
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer;
                // Storing the flagged copy makes later calls return at the first check, and
                // switching it to Pointer sends the rest of the sequence through the Pointer
                // branches of move and end.
                _currentGesture = gesture;
                _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
            }
        }

        /// <summary>
        /// Two touches update zoom and pan; a single touch updates the press, a Pointer gesture or
        /// a drag.
        /// </summary>
        public void OnTouchesMoved(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__>
                touches)
        {
            var count = touches.Count;
            if (count > 2)
            {
                return;
            }

            var now = DateTime.UtcNow;
            if (count == 2)
            {
                // A pinch that was never measured, such as one where a second finger joins during
                // a move, is started here.
                if (!_lastPinchDistance.HasValue || !_lastPinchCenter.HasValue)
                {
                    BeginPinch(
                        touches,
                        now);
                }

                var center = GetCenter(
                    touches);
                var distance = GetDistance(
                    touches);
                if (HandlePinchZoom(distance, now))
                {
                    HandlePinchPan(center, now);
                }

                // Stored only after zoom and pan have run, because the zoom step is measured
                // against the previous spread.
                _lastPinchDistance = new System.Nullable<float>(distance);
                _lastPinchCenter =
                    new System.Nullable<CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx>(
                        center);
                return;
            }

            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            // A move with no current gesture, for example after OnTouchesEnded has reset it, is
            // dropped.
            if (_currentGesture == null)
            {
                return;
            }

            var position = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                touch.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_,
                touch.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_);
            // Recorded on every single-touch move so OnTouchesEnded can derive the release
            // velocity from the final step.
            _lastMovePosition = position;
            var gesture = new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__(
                _currentGesture);
            // A Pointer gesture follows the finger with a fresh hit test on every move and skips
            // drag detection.
            if (_currentGesture._x_x_x___x____x_xx_xx___ ==
                WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                    .Pointer)
            {
                var target = _hitTester.____x________xxxxx__xx_(position,
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer,
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch);
                gesture._x_x_x___x____x_xx_xx___ =
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer;
                gesture.__x_xx________xx_xx_xx_ =
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch;
                gesture._xxx__x_xxxxx___xxx__x_ = now;
                gesture._xx_xx__xx_xx____x__xxx_ = target;
                gesture._x__x_xxxx__xx__xxxxx_x_ = position;
                gesture._xx_xx___xx__x_x_x__ = false;
                _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
            }
            else
            {
                if (_touchStartPosition.HasValue)
                {
                    var start = _touchStartPosition.Value;
                    var offset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                        position._x_xxxxx__xx__x_xx__xx_ - start._x_xxxxx__xx__x_xx__xx_,
                        position._xxx_xxxx___x_xx_xxx__x_ - start._xxx_xxxx___x_xx_xxx__x_);
                    // Squared lengths avoid a square root: with a threshold of 10, an offset of
                    // (6,8) gives 100 and stays inside, while (6,9) gives 117 and crosses.
                    if (((offset._x_xxxxx__xx__x_xx__xx_ * offset._x_xxxxx__xx__x_xx__xx_) +
                         (offset._xxx_xxxx___x_xx_xxx__x_ * offset._xxx_xxxx___x_xx_xxx__x_)) >
                        (DragThreshold *
                         DragThreshold))
                    {
                        _movedBeyondThreshold = true;
                    }
                }

                // Step since the previous move, used as the drag amount; it stays zero when no
                // previous position is known.
                var delta = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
                if (_lastTouchPosition.HasValue)
                {
                    var last = _lastTouchPosition.Value;
                    delta =
                        new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                            position._x_xxxxx__xx__x_xx__xx_ - last._x_xxxxx__xx__x_xx__xx_,
                            position._xxx_xxxx___x_xx_xxx__x_ - last._xxx_xxxx___x_xx_xxx__x_);
                }

                _lastTouchPosition = position;
                // Inside the threshold, the press is re-sent at the new point with its original
                // target.
                if (!_dragStarted && !_movedBeyondThreshold)
                {
                    gesture._x__x_xxxx__xx__xxxxx_x_ = position;
                    gesture._xxx__x_xxxxx___xxx__x_ = now;
                    gesture._xx_xx__xx_xx____x__xxx_ = gesture._xxxxxxx_____xx__xxx_x_x;
                    _stageController.__xxxx_x___x__xx_xxxx_x_(gesture, false);
                }
                else
                {
                    // Stamped on the first move past the threshold only, and from then on
                    // CheckLongPress no longer fires.
                    if (!_gestureStartTime.HasValue)
                    {
                        _gestureStartTime = new System.Nullable<System.DateTime>(
                            now);
                    }

                    var dragTarget = _hitTester.____x________xxxxx__xx_(position,
                        WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                            .Drag,
                        WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                            .Touch);
                    _dragTarget = dragTarget;
                    // A target of this type gets an incremental Drag: a zero start and the step
                    // since the last move instead of the total offset.
                    if (dragTarget != null &&
                        dragTarget is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
                            ._xxxxx__x_xx_xx__x_____x._x__xx_xxxx_x_x__xxxx_x)
                    {
                        _dragStarted = true;
                        gesture._x_x_x___x____x_xx_xx___ =
                            WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                                .Drag;
                        gesture._xx_xx__xx_xx____x__xxx_ = dragTarget;
                        gesture.___xxx__x_xx__x__xxxxx__ =
                            new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f,
                                0f);
                        gesture._x__x_xxxx__xx__xxxxx_x_ = delta;
                        gesture._xxx__x_xxxxx___xxx__x_ = now;
                        gesture.__x_xx________xx_xx_xx_ =
                            WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                                .Touch;
                        _stageController.__xxxx_x___x__xx_xxxx_x_(gesture,
                            false);
                    }
                    else
                    {
                        // Otherwise a target of this other type gets a Pointer gesture spanning
                        // from the touch start; any other target receives nothing.
                        if (dragTarget != null &&
                            dragTarget is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
                                ._xxxxx__x_xx_xx__x_____x._____xx__x__xxx_x__ &&
                            _touchStartPosition.HasValue && _gestureStartTime.HasValue)
                        {
                            var moveGesture =
                                new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                                {
                                    _x_x_x___x____x_xx_xx___ =
                                        WelreLio.__xx____x____xxxx_____xx
                                            ._x_xxx_x_____x___xx_x__
                                            .Pointer,
                                    _xxx__x_xxxxx___xxx__x_ = now,
                                    ___xx_______x__x__xx_xx_ =
                                        _gestureStartTime.Value,
                                    _x__x_xxxx__xx__xxxxx_x_ = position,
                                    ___xxx__x_xx__x__xxxxx__ =
                                        _touchStartPosition.Value,
                                    __x_xx________xx_xx_xx_ =
                                        WelreLio.__xx____x____xxxx_____xx
                                            .___x_xx_x__xx__x_x___xxx
                                            .Touch,
                                    _xxxxxxx_____xx__xxx_x_x = dragTarget,
                                    _xx_xx__xx_xx____x__xxx_ = dragTarget
                                };
                            _stageController.__xxxx_x___x__xx_xxxx_x_(moveGesture,
                                false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pinch state is cleared first, even for an empty list; then a single touch either ends a
        /// Pointer gesture, or releases the press, may send a press/release pair, and may leave
        /// velocity for UpdateInertia.
        /// </summary>
        public void OnTouchesEnded(
            System.Collections.Generic.IReadOnlyList<_x_xx_x___x_x__x_xxx_x__>
                touches)
        {
            if (touches.Count > 2)
            {
                return;
            }

            _lastPinchCenter =
                null;
            _lastPinchDistance =
                null;
            _initialPinchDistance =
                null;
            _pinchMode =
                TouchGestureHandler.PinchMode.None;
            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var position = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                touch.___x___xx_xxx___x_xx__._x_xxxxx__xx__x_xx__xx_,
                touch.___x___xx_xxx___x_xx__._xxx_xxxx___x_xx_xxx__x_);
            // A Pointer gesture ends with a flagged copy and returns at once, so no release, pair
            // or inertia follows.
            if (_currentGesture != null &&
                _currentGesture._x_x_x___x____x_xx_xx___ ==
                WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                    .Pointer)
            {
                var endGesture =
                    new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__(
                        _currentGesture);
                var target = _hitTester.____x________xxxxx__xx_(position,
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer,
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch);
                endGesture._x_x_x___x____x_xx_xx___ =
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer;
                endGesture.__x_xx________xx_xx_xx_ =
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch;
                endGesture._xxx__x_xxxxx___xxx__x_ = now;
                endGesture._xx_xx__xx_xx____x__xxx_ = target;
                endGesture._x__x_xxxx__xx__xxxxx_x_ = position;
                endGesture._xx_xx___xx__x_x_x__ = true;
                _stageController.__xxxx_x___x__xx_xxxx_x_(endGesture, false);
                ResetTouchState();
                return;
            }

            // A press that had a target is released with a flagged copy in Press form.
            if (_currentGesture != null && _currentGesture._xxxxxxx_____xx__xxx_x_x != null)
            {
                WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__ releaseGesture =
                    new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__(
                        _currentGesture);
                releaseGesture._x__x_xxxx__xx__xxxxx_x_ = position;
                releaseGesture._xxx__x_xxxxx___xxx__x_ = now;
                releaseGesture._xx_xx__xx_xx____x__xxx_ = releaseGesture._xxxxxxx_____xx__xxx_x_x;
                releaseGesture._xx_xx___xx__x_x_x__ = true;
                releaseGesture._x_x_x___x____x_xx_xx___ =
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Press;
                releaseGesture.__x_xx________xx_xx_xx_ =
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch;
                _stageController.__xxxx_x___x__xx_xxxx_x_(releaseGesture, false);
            }

            // Only a touch that never left the threshold sends the pair: one gesture at the
            // release point, then the same gesture flagged and timed 20 ms after its start.
            if (!_movedBeyondThreshold)
            {
                var tapTarget = _hitTester.____x________xxxxx__xx_(position,
                    WelreLio.__xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__
                        .Pointer,
                    WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                        .Touch);
                if (tapTarget != null)
                {
                    WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__ tapGesture =
                        new WelreLio.__xx____x____xxxx_____xx._x___xx__x_xxxx_xxxxxx__
                        {
                            _x__x_xxxx__xx__xxxxx_x_ = position,
                            ___xxx__x_xx__x__xxxxx__ = position,
                            _xxx__x_xxxxx___xxx__x_ = now,
                            ___xx_______x__x__xx_xx_ = now,
                            _xx_xx__xx_xx____x__xxx_ = tapTarget,
                            _xxxxxxx_____xx__xxx_x_x = tapTarget,
                            _x_x_x___x____x_xx_xx___ =
                                WelreLio.__xx____x____xxxx_____xx
                                    ._x_xxx_x_____x___xx_x__
                                    .Pointer,
                            _xx_xx___xx__x_x_x__ = false,
                            __x_xx________xx_xx_xx_ =
                                WelreLio.__xx____x____xxxx_____xx.___x_xx_x__xx__x_x___xxx
                                    .Touch
                        };
                    _stageController.__xxxx_x___x__xx_xxxx_x_(tapGesture, false);
                    tapGesture._xxx__x_xxxxx___xxx__x_ = tapGesture.___xx_______x__x__xx_xx_.AddMilliseconds(20);
                    tapGesture._xx_xx___xx__x_x_x__ = true;
                    _stageController.__xxxx_x___x__xx_xxxx_x_(tapGesture, false);
                }
            }

            // Inertia is seeded only in a single-touch sequence that did not become a pinch.
            if (_touchStartPosition.HasValue)
            {
                if (_lastMovePosition._x_xxxxx__xx__x_xx__xx_ > 0f ||
                    _lastMovePosition._xxx_xxxx___x_xx_xxx__x_ > 0f)
                {
                    // Velocity is the gap between the release point and the last recorded move
                    // position.
                    _inertiaVelocity =
                        new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(
                            position._x_xxxxx__xx__x_xx__xx_ - _lastMovePosition._x_xxxxx__xx__x_xx__xx_,
                            position._xxx_xxxx___x_xx_xxx__x_ - _lastMovePosition._xxx_xxxx___x_xx_xxx__x_);
                    // Kept only if its squared length exceeds DragThreshold squared: with a
                    // threshold of 10, (8,8) gives 128 and survives, while (6,6) gives 72 and is
                    // zeroed.
                    if (((_inertiaVelocity._x_xxxxx__xx__x_xx__xx_ * _inertiaVelocity._x_xxxxx__xx__x_xx__xx_) +
                         (_inertiaVelocity._xxx_xxxx___x_xx_xxx__x_ * _inertiaVelocity._xxx_xxxx___x_xx_xxx__x_)) >
                        (DragThreshold * DragThreshold))
                    {
                        _inertiaStartPosition = _touchStartPosition.Value;
                        // Falls back to the release time when no start time was recorded.
                        _inertiaStartTime = _gestureStartTime ?? now;
                    }
                    else
                    {
                        _inertiaVelocity =
                            new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
                    }
                }
            }

            // Velocity, start point, drag target and last move survive this reset, which is what
            // lets UpdateInertia run after the release.
            ResetTouchState();
        }

        /// <summary>
        /// Clears per-touch state only; OnTouchesEnded clears the pinch fields itself before
        /// calling this.
        /// </summary>
        private void ResetTouchState()
        {
            _panStartPosition =
                null;
            _gestureStartTime =
                null;
            _currentGesture =
                null;
            _lastTouchPosition =
                null;
            _movedBeyondThreshold = false;
            _touchStartPosition =
                null;
            _dragStarted = false;
        }

        public static readonly double FrameInterval = 0.016;
        /// <summary>
        /// Limit that CheckLongPress compares with the gesture's `__x__xx_xx_xx_xxxx___xx` value.
        /// </summary>
        private static double LongPressDuration = 500;

        /// <summary>
        /// None until a pinch commits to Pan or Zoom.
        /// </summary>
        private enum PinchMode
        {
            None,
            Pan,
            Zoom
        }
    }
