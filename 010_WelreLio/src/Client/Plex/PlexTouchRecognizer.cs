/*
 * Turns one- and two-finger touch lists into StageInputEvent records and passes each to the
 * controller through RegisterRawInputEvent, using stage.Collide to find what lies under a point.
 * The private fields carry one gesture's state from TouchesBegan through TouchesMoved to
 * TouchesEnded. A one-finger touch is kept as touchStartInputEvent and ends up as a tap, an
 * untravelled press, a scroll, a pan or a long press, depending on distance moved, time held and
 * what it hits. Two fingers lock into zoom or pan. PressAndHoldHandler and GlideHandler act one
 * step per call, and GlideHandler keeps sending decaying drag events after a fast lift.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Core.Model;
using WelreLio.Graphics;

namespace WelreLio.Client.Plex
{
    /// <summary>
    /// Note that we don't need to use .NET's Touch API because each platform's Touch implementation
    /// supplies AbstractTouch instances.
    ///
    /// This class recognizes simple gestures but doesn't adjust the Stage. IStageController is responsible for
    /// adjusting the Stage, and that's why this class requires one in its constructor.
    ///
    /// PlexTouchRecognizer only processes touch events if exactly one or two fingers are used.
    /// The target of a two-finger event is either a thing we can zoom or a place we can pan.
    /// </summary>
    public class PlexTouchRecognizer
    {
        /// <summary>
        /// Locks a two-finger gesture into one behavior: TryMagnify moves it to Zoom and TryPan
        /// moves it to Pan, and only TouchesEnded sets it back to Unknown, so a gesture that starts
        /// zooming never pans and the reverse.
        /// </summary>
        private TwoFinger mode = TwoFinger.Unknown;
        private enum TwoFinger
        {
            Unknown,
            Pan,
            Zoom
        }

        // Elements that can be tapped are check that the gesture traveled less than
        // some distance between the initial location and the final location.
        private float TRAVEL_DISTANCE => stage.FontSize;
        public static readonly double PRESS_AND_HOLD_TIMER_INTERVAL_SECS = .016;

        private Stage stage;
        private IStageController Controller { get; }
        /// <summary>
        /// The one-finger gesture in progress, or null when none is active; its Modality (Pan, or
        /// Tap after a scroll-bar hit or a long press) picks the branch in TouchesMoved and
        /// TouchesEnded.
        /// </summary>
        private StageInputEvent touchStartInputEvent;
        private PointF? lastPos;
        private PointF? startPos;
        /// <summary>
        /// Set once the finger is farther than TRAVEL_DISTANCE from startPos and kept until
        /// ClearState; it suppresses the synthetic tap on release.
        /// </summary>
        private bool travelled;
        /// <summary>
        /// Set when a travelled move lands on a ScrollZoneInteract; it makes later moves skip the
        /// untravelled branch and blocks the long press.
        /// </summary>
        private bool scrolling;
        /// <summary>
        /// Zoom starts only when the diameter differs from its first value by more than 6%: from a
        /// first diameter of 100, 107 enters zoom and 105 does not.
        /// </summary>
        private const float MIN_ZOOM_RATIO = .06f;
        private float? lastDiameter;
        private float? firstDiameter;
        /// <summary>
        /// GlideHandler multiplies the velocity by this on each call, so a 30-unit component falls
        /// below 1 after 67 calls.
        /// </summary>
        private const float FRICTION_RATIO = .95f;
        private PointF glideVelocity = new PointF(0, 0);
        /// <summary>
        /// PressAndHoldHandler reports a long press only once the held touch is older than this
        /// many milliseconds.
        /// </summary>
        private static double MINIMUM_LONG_PRESS_DUR_MS = 500;

        private PointF? lastCenter;
        private PointF? twoFingerStartLoc;
        /// <summary>
        /// One-finger drags also set this on their first travelled move; it then serves as the pan
        /// start time and later as the glide start time.
        /// </summary>
        private DateTime? twoFingerStartTime;
        /// <summary>
        /// Position of the latest one-finger move; TouchesBegan resets it to (0, 0), and
        /// TouchesEnded computes a glide only when it is not still at zero.
        /// </summary>
        private PointF lastGlideLocation;
        private PointF startGlidePos;
        private DateTime glideStartTime;
        /// <summary>
        /// Target hit by the latest travelled one-finger move, reused as both tags of every glide
        /// event.
        /// </summary>
        private object glideScrollTag;

        public PlexTouchRecognizer(Stage stage, IStageController controller)
        {
            Controller = controller;
            this.stage = stage;
        }

        /// <summary>
        /// Returns the midpoint of the two touches, for example (10, 20) and (30, 60) give (20,
        /// 40); any other count throws.
        /// </summary>
        private PointF GetCenter(IReadOnlyList<AbstractTouch> touches)
        {
            if (touches.Count != 2)
            {
                throw new ArgumentException("GetCenter: Expected exactly two touches");
            }

            var sum = new PointF(0, 0);
            foreach (var t in touches)
            {
                sum = new PointF(sum.X + t.LocationInView.X, sum.Y + t.LocationInView.Y);
            }
            return new PointF(sum.X / 2, sum.Y / 2);
        }

        /// <summary>
        /// Returns the straight-line distance between the two touches, with the first in a and the
        /// second in b; touches at (0, 0) and (3, 4) give 5.
        /// </summary>
        private float GetDiameter(IReadOnlyList<AbstractTouch> touches)
        {
            if (touches.Count != 2)
            {
                throw new ArgumentException("GetDiameter: Expected exactly two touches");
            }

            AbstractTouch a = null, b = null;
            foreach (var t in touches)
            {
                if (a == null)
                {
                    a = t;
                }
                else
                {
                    b = t;
                }
            }

            var dif = new PointF(a.LocationInView.X - b.LocationInView.X,
                a.LocationInView.Y - b.LocationInView.Y);
            return (float)Math.Sqrt(dif.X * dif.X + dif.Y * dif.Y);
        }

        /// <summary>
        /// Drops one-finger tracking and records the starting center, diameter and time; because
        /// first and last diameter start equal, TryMagnify's first change ratio is 0. Mode is left
        /// as it is.
        /// </summary>
        private void TwoFingerStart(IReadOnlyList<AbstractTouch> touches, DateTime now)
        {
            lastPos = null;
            startPos = null;
            travelled = false;
            lastCenter = GetCenter(touches);
            twoFingerStartLoc = lastCenter;
            lastDiameter = GetDiameter(touches);
            firstDiameter = lastDiameter;
            twoFingerStartTime = now;
            glideVelocity = new PointF(0, 0);
        }

        public void TouchesBegan(IReadOnlyList<AbstractTouch> touches)
        {
            var touchesCount = touches.Count;
            if (touchesCount > 2)
            {
                //Don't respond to 3 or more gestures
                return;
            }

            DateTime now = DateTime.UtcNow;
            if (touchesCount == 2)
            {
                TwoFingerStart(touches, now);

                // With diameter equal to firstDiameter the pinch ratio is 0, so no pinch is sent
                // here, and TryMagnify returns true because both diameters are now set.
                float diameter = GetDiameter(touches);
                if (TryMagnify(diameter, now))
                {
                    TryPan(lastCenter.Value, now);
                }
                return;
            }

            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            var pos = new PointF(touch.LocationInView.X, touch.LocationInView.Y);

            // Zeroing glideVelocity ends any glide left from the previous gesture, so it cannot
            // resume when this touch is lifted without a new glide.
            lastPos = pos;
            startPos = pos;
            travelled = false;
            scrolling = false;
            glideVelocity = new PointF(0, 0);
            glideScrollTag = null;
            lastGlideLocation = new PointF(0, 0);
            // The start tag is found with Tap modality even though the start event is registered
            // as Pan.
            var startTag = stage.Collide(pos, Modality.Tap, Provenance.Local);

            touchStartInputEvent = new StageInputEvent()
            {
                Modality = Modality.Pan,
                Provenance = Provenance.Local,
                StartTag = startTag,
                StartTime = now,
                StartLocation = pos,
                CurLocation = pos,
                CurTime = now,
                CurTag = startTag,
            };

            // A touch that starts on a scroll bar is registered as Tap, which sends every later
            // move and the release through the Tap branches of TouchesMoved and TouchesEnded.
            if (startTag is ScrollBarInteract)
            {
                touchStartInputEvent.Modality = Modality.Tap;
            }

            Controller.RegisterRawInputEvent(touchStartInputEvent);
        }

        /// <summary>
        /// Switches from Unknown to Pan once the center drifts more than a quarter of
        /// TRAVEL_DISTANCE from its start (4 units at font size 16), restarting the start point and
        /// time at that center; in Pan each call sends a Tap event from there to the current center
        /// if the center hits a PanInteract.
        /// </summary>
        private void TryPan(PointF center, DateTime now)
        {
            if (mode == TwoFinger.Unknown && twoFingerStartLoc != null && 
                twoFingerStartLoc.Value.DistanceTo(center) > TRAVEL_DISTANCE / 4)
            {
                mode = TwoFinger.Pan;
                twoFingerStartTime = now;
                twoFingerStartLoc = center;
            }

            if (mode != TwoFinger.Pan)
            {
                return;
            }
            var target = stage.Collide(center, Modality.Tap, Provenance.Local);
            if (target is PanInteract && twoFingerStartLoc != null && twoFingerStartTime != null)
            {
                var gesture = new StageInputEvent()
                {
                    Modality = Modality.Tap, //Acknowledges we're handling 2-finger drag without zooming
                    CurTime = now,
                    StartTime = twoFingerStartTime.Value,
                    CurLocation = center,
                    StartLocation = twoFingerStartLoc.Value,
                    Provenance = Provenance.Local,
                    StartTag = target,
                    CurTag = target,
                };
                Controller.RegisterRawInputEvent(gesture);
            }
        }

        /// <summary>
        /// Returns false only before two-finger state exists, and callers try a pan only on true.
        /// Zoom is entered by change against firstDiameter, but each pinch event carries the step
        /// change against lastDiameter: with last 105 and now 107 the ratio is about 0.019, sent as
        /// CurLocation (0.019, 0.019).
        /// </summary>
        private bool TryMagnify(float diameter, DateTime now)
        {
            if (!lastDiameter.HasValue || !firstDiameter.HasValue)
            {
                return false;
            }

            float ratio = 0;
            // The near-zero check on lastDiameter guards the division that computes the step
            // ratio; in Pan mode the ratio stays 0.
            if (mode != TwoFinger.Pan && Math.Abs(lastDiameter.Value) > .005f)
            {
                float changeRatio = diameter / firstDiameter.Value - 1;
                if (changeRatio > MIN_ZOOM_RATIO || changeRatio < -MIN_ZOOM_RATIO)
                {
                    mode = TwoFinger.Zoom;
                    ratio = diameter / lastDiameter.Value - 1;
                }
                else
                {
                    ratio = 0;
                }
            }
            // Steps of 0.5% or less are dropped, so holding a pinch still sends nothing.
            if (mode == TwoFinger.Zoom && Math.Abs(ratio) > .005f)
            {
                var gesture = new StageInputEvent()
                {
                    Modality = Modality.Pinch,
                    CurTime = now,
                    StartTime = now,
                    CurLocation = new PointF(ratio, ratio),
                    StartLocation = new PointF(0, 0),
                    Provenance = Provenance.Local,
                    StartTag = null,
                    CurTag = null,
                };
                Controller.RegisterRawInputEvent(gesture);
            }
            return true;
        }

        /// <summary>
        /// Advances a glide by one step: it decays the velocity, moves lastGlideLocation by the
        /// velocity from before the decay, and sends a Tap event from startGlidePos with
        /// glideScrollTag as target. After a lift with last move (100, 100) and velocity (30, 10),
        /// the first call moves to (130, 110) and leaves (28.5, 9.5).
        /// </summary>
        public void GlideHandler()
        {
            // No glide while a touch is in progress
            if (lastPos != null || touchStartInputEvent != null)
            {
                return;
            }
            bool showGlide = true;
            PointF oldVelocity = glideVelocity;
            glideVelocity.X *= FRICTION_RATIO;
            glideVelocity.Y *= FRICTION_RATIO;
            // Both components must be under 1 to stop; the (0, 0) velocity left by TouchesBegan or
            // a slow lift stops it on the first call.
            if (Math.Abs(glideVelocity.X) < 1 && Math.Abs(glideVelocity.Y) < 1)
            {
                showGlide = false;   // glide stops
            }
            if (showGlide)
            {
                DateTime now = DateTime.UtcNow;

                lastGlideLocation = new PointF(lastGlideLocation.X + oldVelocity.X, lastGlideLocation.Y + oldVelocity.Y);
                var gesture = new StageInputEvent()
                {
                    Modality = Modality.Tap,
                    CurTime = now,
                    StartTime = glideStartTime,
                    CurLocation = lastGlideLocation,
                    StartLocation = startGlidePos,
                    Provenance = Provenance.Local,
                    StartTag = glideScrollTag,
                    CurTag = glideScrollTag,
                };
                Controller.RegisterRawInputEvent(gesture);
            }
        }

        /// <summary>
        /// Turns a still-held one-finger touch into a long press once it is older than
        /// MINIMUM_LONG_PRESS_DUR_MS. It does nothing after the long press has fired, while
        /// scrolling, or once twoFingerStartTime is set, which TouchesMoved also does on the first
        /// travelled move.
        /// </summary>
        public void PressAndHoldHandler()
        {
            if (lastPos == null || touchStartInputEvent == null || touchStartInputEvent.LongPressed || scrolling)
            {
                return; // Only care about the long press handler if start POINT was first click and it's still pressed
            }
            if (twoFingerStartTime != null)
            {
                return;
            }
            var pos = lastPos.Value;
            // The copy keeps touchStartInputEvent's StartTime for the duration check below, while
            // StartTag is replaced with what is under the finger now.
            var gesture = new StageInputEvent(touchStartInputEvent);
            var now = DateTime.UtcNow;
            var currentTag = stage.Collide(pos, touchStartInputEvent.Modality, Provenance.Local);
            gesture.Modality = touchStartInputEvent.Modality;
            gesture.Provenance = Provenance.Local;
            gesture.CurTime = now;
            gesture.CurTag = currentTag;
            gesture.CurLocation = pos;
            gesture.Released = false;
            gesture.LongPressed = true;
            gesture.StartTag = currentTag;
            if (gesture.DeltaTimeMS > MINIMUM_LONG_PRESS_DUR_MS)
            {
                gesture.Modality = Modality.Tap; //Smooth pan
                // Storing the LongPressed Tap event makes this fire once and routes later moves
                // and the release through the Tap branches.
                touchStartInputEvent = gesture;//Update starting touch now that it's a long press and we reset the time
                Controller.RegisterRawInputEvent(gesture);
            }
        }

        /// <summary>
        /// Two touches drive zoom or pan from step-to-step changes; one touch continues the started
        /// gesture as a tap drag, an untravelled press, a scroll or a pan.
        /// </summary>
        public void TouchesMoved(IReadOnlyList<AbstractTouch> touches)
        {
            var touchesCount = touches.Count;
            if (touchesCount > 2)
            {
                //Don't respond to 3 or more gestures
                return;
            }

            DateTime now = DateTime.UtcNow;
            if (touchesCount == 2)
            {
                if (!lastDiameter.HasValue || !lastCenter.HasValue)
                {
                    // Avoid exception when two fingers are released almost simultaneously and one event is ignored
                    TwoFingerStart(touches, now);
                }

                var center = GetCenter(touches);
                float diameter = GetDiameter(touches);
                if (TryMagnify(diameter, now))
                {
                    TryPan(center, now);
                }

                // Storing the new diameter and center after TryMagnify makes the next pinch ratio
                // relative to this step.
                lastDiameter = diameter;
                lastCenter = center;
                return;
            }

            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            if (touchStartInputEvent == null)
            {
                return;// No touch in progress
            }

            var pos = new PointF(touch.LocationInView.X, touch.LocationInView.Y);
            // Each move is recorded so TouchesEnded can take the glide velocity from the last move
            // to the lift point.
            lastGlideLocation = pos;

            var gesture = new StageInputEvent(touchStartInputEvent);
            // Tap-mode touches bypass travel tracking, so they never set travelled or scrolling
            // and never start a glide.
            if (touchStartInputEvent.Modality == Modality.Tap)
            {
                var potentialScrollTag = stage.Collide(pos, Modality.Tap, Provenance.Local);
                gesture.Modality = Modality.Tap;
                gesture.Provenance = Provenance.Local;
                gesture.CurTime = now;
                gesture.CurTag = potentialScrollTag;
                gesture.CurLocation = pos;
                gesture.Released = false;
                Controller.RegisterRawInputEvent(gesture);// Continue the tap with another RegisterRawInputEvent but now with release set to false.
                return;
            }

            if (startPos != null)
            {
                var start = startPos.Value;
                var startDif = new PointF(pos.X - start.X, pos.Y - start.Y);
                // Squared distances avoid a square root; at font size 16 a move from (0, 0) to
                // (12, 12) gives 288, above 256, so the touch counts as travelled.
                if (startDif.X * startDif.X + startDif.Y * startDif.Y > TRAVEL_DISTANCE * TRAVEL_DISTANCE)
                {
                    travelled = true;
                }
            }
            // The step since the previous move, used as the scroll amount; it stays (0, 0) only
            // when there is no previous position.
            var dif = new PointF(0, 0);
            if (lastPos != null)
            {
                var last = lastPos.Value;
                dif = new PointF(pos.X - last.X, pos.Y - last.Y);
            }
            lastPos = pos;

            // Until it travels, the touch is reported as a drag on its start tag, whatever is now
            // under the finger.
            if (!scrolling && !travelled)
            {
                gesture.CurLocation = pos;
                gesture.CurTime = now;
                gesture.CurTag = gesture.StartTag;
                Controller.RegisterRawInputEvent(gesture);
                return;
            }

            // The first travelled move fixes the pan start time; later moves keep it.
            if (twoFingerStartTime == null)
            {
                twoFingerStartTime = now;
            }
            var currentModality = Modality.Tap | Modality.Navigate | Modality.PropagateDown;
            // Precedence given to scroll zones
            var target = stage.Collide(pos, currentModality, Provenance.Local);
            glideScrollTag = target;
            // A scroll zone receives the per-move delta in CurLocation with a zero StartLocation,
            // and scrolling then stays set until ClearState.
            if (target != null && target is ScrollZoneInteract)
            {
                scrolling = true;
                gesture.Modality = currentModality;
                gesture.CurTag = target;
                gesture.StartLocation = new PointF(0, 0);
                gesture.CurLocation = dif;
                gesture.CurTime = now;
                gesture.Provenance = Provenance.Local;
                Controller.RegisterRawInputEvent(gesture);
                return;
            }

            // A pan reports absolute positions from the touch-down point, timed from the first
            // travelled move; hitting neither kind of target sends nothing.
            if (target is PanInteract && startPos != null && twoFingerStartTime != null)
            {
                var panGesture = new StageInputEvent()
                {
                    Modality = Modality.Tap,
                    CurTime = now,
                    StartTime = twoFingerStartTime.Value,
                    CurLocation = pos,
                    StartLocation = startPos.Value,
                    Provenance = Provenance.Local,
                    StartTag = target,
                    CurTag = target,
                };
                Controller.RegisterRawInputEvent(panGesture);
            }
        }

        /// <summary>
        /// For up to two touches, clears the two-finger state, then closes a one-finger touch: a
        /// Tap-mode touch gets one released event, and others get a Pan release, a synthetic tap if
        /// they never travelled, and possibly a glide.
        /// </summary>
        public void TouchesEnded(IReadOnlyList<AbstractTouch> touches)
        {
            if (touches.Count > 2)
            {
                //Don't respond to 3 or more gestures
                return;
            }
            lastCenter = null;
            lastDiameter = null;
            firstDiameter = null;
            mode = TwoFinger.Unknown;

            // With no touch in the list, the one-finger fields are left as they are.
            var touch = touches.FirstOrDefault();
            if (touch == null)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var pos = new PointF(touch.LocationInView.X, touch.LocationInView.Y);
            // Tap-mode touches end with a single released event and return before the synthetic
            // tap and the glide check.
            if (touchStartInputEvent != null && touchStartInputEvent.Modality == Modality.Tap)
            {
                var potentialScrollTag = stage.Collide(pos, Modality.Tap, Provenance.Local);
                var gesture = new StageInputEvent(touchStartInputEvent);
                gesture.Modality = Modality.Tap;
                gesture.Provenance = Provenance.Local;
                gesture.CurTime = now;
                gesture.CurTag = potentialScrollTag;
                gesture.CurLocation = pos;
                gesture.Released = true;
                Controller.RegisterRawInputEvent(gesture);
                ClearState();
                return;
            }

            // The start event is closed with a Pan release on its own start tag, whether or not
            // the finger travelled.
            if (touchStartInputEvent != null && touchStartInputEvent.StartTag != null)
            {
                var releaseEvent = new StageInputEvent(touchStartInputEvent);
                releaseEvent.CurLocation = pos;
                releaseEvent.CurTime = now;
                releaseEvent.CurTag = releaseEvent.StartTag;
                releaseEvent.Released = true;
                releaseEvent.Modality = Modality.Pan;
                releaseEvent.Provenance = Provenance.Local;
                
                Controller.RegisterRawInputEvent(releaseEvent);
            }

            // An untravelled touch becomes a full tap on whatever lies under the lift point: a
            // press and a release 20 ms apart, sent back to back.
            if (!travelled)
            {
                var currentTag = stage.Collide(pos, Modality.Tap, Provenance.Local);
                if (currentTag != null)
                {
                    var gesture = new StageInputEvent
                    {
                        CurLocation = pos,
                        StartLocation = pos,
                        CurTime = now,
                        StartTime = now, //We're faking the the start time is now, so this gesture never shows a time delta
                        CurTag = currentTag,
                        StartTag = currentTag,
                        Modality = Modality.Tap,
                        Released = false,
                        Provenance = Provenance.Local
                    };
                    Controller.RegisterRawInputEvent(gesture); // Start the tap
                    gesture.CurTime = gesture.StartTime.AddMilliseconds(20);
                    gesture.Released = true; // Complete the tap
                    Controller.RegisterRawInputEvent(gesture);
                }
            }
            if (startPos != null)
            {
                // Example: last move (100, 100), lift (130, 110) gives velocity (30, 10), whose
                // squared length 1000 exceeds 256 at font size 16, so a glide starts; a slower
                // step zeroes the velocity.
                if (lastGlideLocation.X > 0 || lastGlideLocation.Y > 0)
                {
                    glideVelocity = new PointF(pos.X - lastGlideLocation.X, pos.Y - lastGlideLocation.Y);
                    if (glideVelocity.X * glideVelocity.X + glideVelocity.Y * glideVelocity.Y >
                        TRAVEL_DISTANCE * TRAVEL_DISTANCE)
                    {
                        startGlidePos = startPos.Value;
                        // This uses twoFingerStartTime when the travelled move path set it, and
                        // the lift time otherwise.
                        glideStartTime = twoFingerStartTime ?? now;
                    }
                    else
                    {
                        glideVelocity = new PointF(0, 0);
                    }
                }
            }
            // ClearState keeps the glide fields, and nulling lastPos and touchStartInputEvent is
            // what lets GlideHandler run.
            ClearState();
        }

        /// <summary>
        /// Resets per-touch fields only; TouchesEnded resets mode and the diameters itself, and the
        /// glide fields stay set for GlideHandler.
        /// </summary>
        private void ClearState()
        {
            twoFingerStartLoc = null;
            twoFingerStartTime = null;
            touchStartInputEvent = null;
            lastPos = null;
            travelled = false;
            startPos = null;
            scrolling = false;
        }
    }
}
