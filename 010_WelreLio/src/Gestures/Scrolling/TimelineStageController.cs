/*
 * Turns pointer, wheel, pinch, hover and hold commands into scrolling, zooming, item dragging and
 * selection callbacks on a zoomable timeline, and draws the view. Execute routes each command by
 * kind and changes shared view state: scale, offset, velocity, drag axis and active item. It then
 * marks the view dirty through RequestRedraw. The host is expected to call Tick, which runs Step
 * to advance the scale, offset, pulse and header animations and the inertial scrolling, and then
 * Render, which draws only when a redraw is pending. RedrawRequested fires only when the
 * controller goes from idle to busy, so the host can wake its loop on demand.
 */
using System;
using CoreFx.System.Drawing;
using IStageController = WelreLio.IStageController2.IStageController;
using SpringMath = WelreLio.IStageController2.SpringMath;
using StageCommand = WelreLio.IStageController2.StageCommand;
using CommandKind = WelreLio.IStageController2.CommandKind;
using KeyModifier = WelreLio.IStageController2.KeyModifier;

namespace WelreLio.Gestures.Scrolling
{
    public partial class TimelineStageController : IStageController
    {
        public Nullable<Guid> AssignedTargetId
        {
            get => _assignedTargetId;
            set
            {
                // Also sets WatchTargetId, so assigning a target updates both the assigned and the
                // watched id at once.
                _assignedTargetId = WatchTargetId = value;
                RequestRedraw();
            }
        }
        private bool IsOverHeader
        {
            get => _isOverHeader;
            set
            {
                // Returns early when the value is unchanged, so repeated hover commands over the
                // same area never restart the header animation.
                if (_isOverHeader == value) { return; }
                _isOverHeader = value;
                if (_headerAnimationEnabled)
                {
                    // Checks the animation target rather than the current height, so a header
                    // already heading toward its expanded or collapsed height is not animated
                    // again.
                    if (_isOverHeader && _headerHeightTarget
                        < TimelineStageController.Tuning
                            .ExpandedHeaderHeight)
                    {
                        AnimateHeaderHeight(
                            TimelineStageController.Tuning.ExpandedHeaderHeight,
                            TimelineStageController.Tuning.HeaderAnimationSeconds);
                    }
                    else if (!_isOverHeader && _headerHeightTarget
                        > TimelineStageController.Tuning
                            .CollapsedHeaderHeight)
                    {
                        AnimateHeaderHeight(
                            TimelineStageController.Tuning.CollapsedHeaderHeight,
                            TimelineStageController.Tuning.HeaderAnimationSeconds);
                    }
                }
            }
        }
        bool NeedsTick()
        {
            // Any running animation, pending redraw or nonzero scroll velocity keeps the tick loop
            // alive.
            if (_isScaleAnimating || _isOffsetAnimating
                || _isHeaderAnimating || _isPulseAnimating
                || _needsRedraw || _velocity != 0d)
            {
                return true;
            }
            var now = DateTime.UtcNow;
            // After more than 60 seconds without a step, one tick is forced, which also resets
            // _lastTick before the next elapsed time is measured.
            if ((now - _lastTick).TotalSeconds > 60)
            {
                return true;
            }
            return false;
        }
        public void Invalidate()
        {
            RequestRedraw();
        }
        private void RequestRedraw()
        {
            // Checks idleness before setting the flag; checking after it would always report busy,
            // and the wake-up callback would never fire.
            bool wasIdle = !NeedsTick();
            _needsRedraw = true;
            // The callback fires only when nothing else was keeping the loop busy and a canvas
            // exists; otherwise the running loop will draw the frame anyway.
            if (wasIdle && RedrawRequested != null && _canvas != null)
            {
                RedrawRequested();
            }
        }
        public Action RedrawRequested
        {
            get; set;
        }
        public void NotifyRedrawRequested()
        {
            // Wakes the host only when the controller is idle, and only if a callback and a canvas
            // are present.
            if (RedrawRequested != null && _canvas != null && !NeedsTick())
            {
                RedrawRequested();
            }
        }
        private void Redraw()
        {
            // The frame is begun and the layout updated before any draw call runs, so every draw
            // in this frame uses the refreshed layout.
            _canvas.BeginFrame();
            UpdateLayout();
            DrawBackground
                (_palette, _style, _bounds);
            DrawGrid
                (_bounds);
            DrawItems
                (_bounds);
            DrawHeader
                ();
            DrawOverlay
                ();
            // Cleared only after all drawing, so a redraw requested during a frame is overwritten
            // by this line.
            _needsRedraw = false;
        }

        /// <summary>
        /// Draws only when a redraw is pending, so calling Render every frame costs nothing while
        /// the view is static.
        /// </summary>
        public void Render()
        {
            if (_needsRedraw)
            {
                Redraw();
            }
        }
        /// <summary>
        /// Returns true when a step ran, letting the host decide whether to keep its update loop
        /// running.
        /// </summary>
        public bool Tick()
        {
            if (NeedsTick())
            {
                Step();
                return true;
            }
            return false;
        }
        private void Step()
        {
            DateTime now = DateTime.UtcNow;
            // Measured from the previous step, so the first step after a long idle gap can see a
            // large elapsed time; the inertia loop below handles this.
            double elapsed
                = (now - _lastTick).TotalSeconds;
            if (_isScaleAnimating)
            {
                // Each animation samples SpringMath.Animate with (time since start, start value,
                // change, duration) until its duration has passed, then snaps to the final value.
                if (_scaleAnimationStart.Add(TimeSpan.FromSeconds(_scaleAnimationSeconds))
                    > now)
                {
                    _scale = SpringMath.Animate(
                        (now - _scaleAnimationStart).TotalSeconds,
                        _scaleFrom,
                        _scaleTo - _scaleFrom,
                        _scaleAnimationSeconds
                        );
                }
                else
                {
                    _scale = _scaleTo;
                    _isScaleAnimating = false;
                }
                RequestRedraw();
            }
            if (_isOffsetAnimating)
            {
                if (_offsetAnimationStart.Add(
                    TimeSpan.FromSeconds(_offsetAnimationSeconds)) > now)
                {
                    _offset = SpringMath.Animate(
                        (now - _offsetAnimationStart).TotalSeconds,
                        _offsetFrom,
                        _offsetTo - _offsetFrom,
                        _offsetAnimationSeconds
                        );
                }
                else
                {
                    _offset = _offsetTo;
                    _isOffsetAnimating = false;
                }
                RequestRedraw();
            }
            if (_isPulseAnimating)
            {
                if (_pulseStart.Add(TimeSpan.FromSeconds(_pulseSeconds))
                    > now)
                {
                    // The pulse runs from 1 down toward 0 (start 1, change -1) over _pulseSeconds.
                    _pulse = SpringMath.Animate(
                        (now - _pulseStart).TotalSeconds,
                        1d,
                        -1d,
                        _pulseSeconds
                        );
                }
                else
                {
                    _isPulseAnimating = false;
                }
                RequestRedraw();
            }
            if (_isHeaderAnimating)
            {
                if (_headerAnimationStart.Add(
                    TimeSpan.FromSeconds(_headerAnimationSeconds)) > now)
                {
                    _headerHeight = SpringMath.Animate(
                        (now - _headerAnimationStart).TotalSeconds,
                        _headerHeightFrom,
                        _headerHeightTarget - _headerHeightFrom,
                        _headerAnimationSeconds
                        );
                }
                else
                {
                    _headerHeight = _headerHeightTarget;
                    _isHeaderAnimating = false;
                }
                RequestRedraw();
            }
            if (_velocity != 0)
            {
                // Velocity is in screen units per second, so dividing by scale turns it into
                // offset units. At scale 2 the content moves half as far in offset units.
                _offset += elapsed * _velocity
                    / _scale;
                // Inertia decays only while no drag is active; during an item drag the velocity is
                // the edge-scroll speed and is kept at full strength.
                if (_dragDepth == 0)
                {
                    _inertiaTimer -= elapsed;
                    // Applies one decay per InertiaStepSeconds of elapsed time, catching up in a
                    // loop. For example, an elapsed time of three step lengths multiplies the
                    // velocity by InertiaDecay three times.
                    while (_inertiaTimer <= 0)
                    {
                        _velocity *= TimelineStageController
                            .Tuning.InertiaDecay;
                        _inertiaTimer += TimelineStageController
                            .Tuning.InertiaStepSeconds;
                    }
                    // Below MinVelocity the scroll stops outright, so the velocity does not shrink
                    // forever without reaching zero.
                    if (Math.Abs(_velocity) <
                        TimelineStageController
                            .Tuning.MinVelocity)
                    {
                        _velocity = 0;
                    }
                }
                else if (_activeItemId != null)
                {
                    // While edge scrolling moves the view under a held item, the item is dragged
                    // again to the last pointer X so it keeps following the pointer.
                    DragItemTo(_lastDragPosition.X);
                }
                RequestRedraw();
            }
            _lastTick = now;
        }
        public bool TryClose()
        {
            // Closing is never refused.
            return true;
        }
        void HandleHover(StageCommand command)
        {
            // Header state, hover time and the hovered item are all taken from the same pointer
            // position.
            IsOverHeader = _layout.IsInHeader(
                command.Position);
            _hoverPosition = command.Position;
            // The pointer X is turned into a time and snapped, and that time is kept for later
            // use.
            _hoverTime
                = SnapTime(
                    XToTime(
                        _hoverPosition.X));
            // The active item is cleared whenever the pointer is not over an item hit.
            if (command.HitTarget != null
                && command.HitTarget
                is TimelineStageController.ItemHit hoveredHit)
            {
                _activeItemId = hoveredHit.Id;
            }
            else
            {
                _activeItemId = null;
            }
            RequestRedraw();
        }

        public void Execute(
            StageCommand command,
            bool isSynthetic = false)
        {
            if (command.Kind == CommandKind.
                Pinch)
            {
                // For pinch commands, Position.X carries the pinch amount rather than a screen
                // coordinate.
                var pinch
                    = command.Position.X;
                var factor
                    = 1d + pinch * TimelineStageController
                        .Tuning.PinchZoomFactor;
                // Every zoom path clamps scale to the range 0.5 to 4000. ZoomTo is anchored at the
                // pinch's start X so that point stays fixed.
                var zoom
                    = Math.Min(Math.Max(_scale * factor, 0.5), 4000);
                ZoomTo(zoom,
                    command.StartPosition
                        .X);
                return;
            }
            if (command.Kind == CommandKind.
                Wheel)
            {
                if (command.Modifier == KeyModifier.
                    Shift)
                {
                    // With Shift held, the horizontal wheel amount scrolls the view by
                    // WheelScrollStep per unit, scaled into offset units.
                    var wheelX
                        = command.Position.X;
                    _offset += wheelX *
                        TimelineStageController.Tuning.WheelScrollStep
                        / _scale;
                    RequestRedraw();
                    return;
                }
                if (command.Modifier == KeyModifier.
                    None)
                {
                    // A mostly vertical wheel motion zooms; a mostly horizontal one pans by an
                    // eighth of a span. Wheel commands with any other modifier do nothing.
                    if (Math.Abs(command.Position.X)
                        < Math.Abs(command.Position.Y))
                    {
                        var wheelY = command.Position
    .Y;
                        // The InvertWheel setting flips the sign before the direction is chosen,
                        // which swaps zoom in and zoom out.
                        if (WelreLio.ThoughtNode
                            .Settings.InvertWheel)
                        {
                            wheelY = -wheelY;
                        }
                        double wheelFactor = 0d;
                        // Positive steps shrink the scale and negative steps grow it by the same
                        // ratio. wheelY = 2 gives a factor of 1/1.2 ≈ 0.833, while wheelY = -2
                        // gives 1.2.
                        if (wheelY > 0)
                        {
                            wheelFactor = 1d / (1d + wheelY * 0.1);
                        }
                        else
                        {
                            wheelFactor = 1d + wheelY * -0.1;
                        }
                        var wheelZoom
                            = Math.Min(Math.Max(
                                _scale * wheelFactor, 0.5), 4000d);
                        // Wheel zoom is anchored at the last hovered X instead of a position from
                        // the command itself.
                        ZoomTo(wheelZoom,
                            _hoverPosition.X);
                        return;
                    }
                    // f is the visible span measured in _spanUnits. Each horizontal wheel notch
                    // moves the center by f/8, and the sign of X picks the direction.
                    var f = (float)(_layout.VisibleSpan / _spanUnits);
                    if (command.Position.X < 0)
                    {
                        PanTo(
                            _center + f / 8f, 1);
                    }
                    else
                    {
                        PanTo(
                            _center - f / 8f, 1);
                    }
                }
            }
            else if (command.Kind == CommandKind.
                Hover)
            {
                // While a drag is active, hover and leave are ignored so the dragged item and
                // header state are not changed mid-drag.
                if (_dragDepth > 0)
                {
                    return;
                }
                HandleHover(command);
            }
            else if (command.Kind == CommandKind.
                Leave)
            {
                if (_dragDepth > 0)
                {
                    return;
                }
                IsOverHeader = false;
                _activeItemId = null;
                RequestRedraw();
            }
            else if (command.Kind == CommandKind.
                Hold)
            {
                // Only the first hold command (Elapsed 0) acts. It stops inertia, marks the held
                // item as active and watched, and reports a long press with the snapped time and
                // whether the press is in the header.
                if (command.Elapsed == 0)
                {
                    _velocity = 0d;
                    if (command.HitTarget
                        is TimelineStageController.ItemHit heldHit)
                    {
                        _activeItemId = heldHit.Id;
                        WatchTargetId = heldHit.Id;
                    }
                    else
                    {
                        _activeItemId = null;
                    }
                    _host.OnLongPress(
                        command.Position.X,
                        command.Position.Y,
                        SnapTime(
                            XToTime(command.Position
                                .X)),
                        null,
                         _layout.IsInHeader(
                            command.Position),
                        _activeItemId);
                    return;
                }
            }
            else if (command.Kind == CommandKind.
                Pan)
            {
                // Elapsed 0 marks the start of a pan gesture; IsFinished marks its end, and every
                // other pan command is a move.
                if (command.Elapsed == 0)
                {
                    // _dragDepth is counted rather than stored as a flag; the hover, leave and
                    // inertia code treat any nonzero depth as dragging.
                    _dragDepth++;
                    // Runs the hover logic at the press point, which also stores _hoverTime. Hover
                    // commands are ignored during the drag, so that time stays the drag's start
                    // time until release.
                    HandleHover(command);
                    _velocity = 0d;
                    _dragVelocity = 0d;
                    _dragAxis
= TimelineStageController.DragAxis.None;
                    // Vertical drag zoom is computed against this starting scale, so zooming stays
                    // proportional to the total drag distance instead of compounding on each move.
                    _scaleAtDragStart = _scale;
                    if (command.HitTarget is TimelineStageController.ItemHit draggedHit)
                    {
                        _activeItemId = draggedHit.Id;
                        // The item's original start and end are kept so the move can be committed
                        // on release as the original times plus an offset.
                        _draggedItemStart = draggedHit.Start;
                        _draggedItemEnd = draggedHit.End;
                        if (IsAllDayItem(_activeItemId.Value))
                        {
                            // Items for which IsAllDayItem is true snap their anchor with an extra
                            // 1440 argument; other items use the default snapping.
                            _dragAnchorTime = SnapTime(
                                XToTime(command.StartPosition
                                    .X), 1440);
                        }
                        else
                        {
                            _dragAnchorTime = SnapTime(
                                XToTime(command.StartPosition
                                    .X));
                        }
                    }
                    else
                    {
                        _activeItemId = null;
                    }
                }
                else if (command.IsFinished)
                {
                    _dragDepth--;
                    _dragPoint = null;
                    // When a move is pending, release commits it: the item is moved only if the
                    // offset is nonzero. A zero offset just clears the state. No fling or tap is
                    // handled in this case.
                    if (_pendingMoveId != null)
                    {
                        if (_pendingMoveOffset.TotalSeconds != 0)
                        {
                            _host.MoveItem(_pendingMoveId.Value,
                                _draggedItemStart + _pendingMoveOffset,
                                _draggedItemEnd + _pendingMoveOffset
                                );
                        }
                        _pendingMoveId = null;
                        _pendingMoveOffset = TimeSpan.FromSeconds(0);
                    }
                    else
                    {
                        // A background drag that was fast enough on release turns into inertial
                        // scrolling, which Step then decays.
                        if (Math.Abs(_dragVelocity) > TimelineStageController
                            .Tuning
                                .MinVelocity)
                        {
                            _velocity = _dragVelocity;
                        }
                        // A short press that never passed the direction threshold counts as a tap.
                        if (command.Elapsed < TimelineStageController
                                .Tuning
                                    .TapMaxDuration
                            && _dragAxis == TimelineStageController.DragAxis
                                .None)
                        {
                            var tapTime
                                = DateTime.UtcNow;
                            // Taps closer together than TapDebounceMilliseconds are dropped.
                            // _lastTapTime updates even for dropped taps, so the gap is always
                            // measured from the previous tap, accepted or not.
                            if ((tapTime
                                - _lastTapTime).TotalMilliseconds >= TimelineStageController
                                    .Tuning.TapDebounceMilliseconds)
                            {
                                 _host.OnSelect(
                                    command.Position
                                        .X,
                                    command.Position
                                        .Y,
                                    SnapTime(
                                        XToTime(command
                                            .Position
                                                .X)),
                                     null,
                                     _layout.IsInHeader(
                                        command.Position),
                                    _activeItemId);
                            }
                            _lastTapTime
                                = tapTime;
                        }
                        // A horizontal drag reports a selection that runs from the start-of-drag
                        // hover time to the snapped time at the release point. The header flag is
                        // taken from where the drag began.
                        if (_dragAxis
                            == TimelineStageController.DragAxis.Horizontal)
                        {
                             _host.OnSelect(
                                command.Position
                                    .X,
                                command.Position
                                    .Y,
                                _hoverTime,
                                SnapTime(XToTime(command
                                    .Position.X)),
                                 _layout.IsInHeader(
                                    command.StartPosition),
                                _activeItemId);
                        }
                    }
                }
                else
                {
                    // The axis is fixed once the pointer has moved farther than
                    // DragDirectionThreshold from the start. For example, a move of (30, 10) has a
                    // length of about 31.6 and, once past the threshold, locks to horizontal.
                    if (_dragAxis
                        == TimelineStageController.DragAxis.None)
                    {
                        var totalX
                            = command.Position.X -
                                command.StartPosition.X;
                        var totalY
                            = command.Position.Y -
                                command.StartPosition.Y;
                        if (Math.Sqrt(totalX * totalX
                            + totalY
* totalY) > TimelineStageController.Tuning.DragDirectionThreshold)
                        {
                            if (Math.Abs(totalX)
                                > Math.Abs(totalY))
                            {
                                _dragAxis
= TimelineStageController.DragAxis.Horizontal;
                            }
                            else
                            {
                                _dragAxis
= TimelineStageController.DragAxis.Vertical;
                            }
                        }
                    }
                    // Deltas are measured from the previous pan command; the start command sets
                    // _lastDragPosition too, so the first move is measured from the press point.
                    var deltaX
                        = command.Position.X -
                            _lastDragPosition.X;
                    var deltaY
                        = command.Position.Y -
                            _lastDragPosition.Y;
                    if (_dragAxis == TimelineStageController.DragAxis.Horizontal)
                    {
                        _dragPoint = new ColorValue?(command.Position);
                        bool handled
                            = false;
                        // Dragging an item or the header leaves handled false, so edge scrolling
                        // below applies only to them; dragging the background pans directly.
                        if (_activeItemId != null)
                        {
                            DragItemTo(
                                command.Position
                                    .X);
                        }
                        else if (IsOverHeader)
                        {
                            RequestRedraw();
                        }
                        else
                        {
                            // Background drag moves the offset by the pointer delta in offset
                            // units, keeping the content under the finger.
                            if (deltaX != 0)
                            {
                                _offset += deltaX /
                                    _scale;
                                RequestRedraw();
                            }
                            // Drag velocity is deltaX over the time since the previous pan
                            // command, giving the speed used for the fling on release.
                            var dragSeconds = (DateTime.UtcNow - _lastDragTime).TotalSeconds;
                            if (dragSeconds > 0)
                            {
                                _dragVelocity = deltaX / dragSeconds;
                            }
                            handled
                                = true;
                        }
                        if (!handled)
                        {
                            // Within 50 units of either side edge, the view scrolls automatically
                            // at a speed proportional to how far the pointer is inside that
                            // margin.
                            if (command.Position.X < _bounds.Left + 50
                                || command.Position.X > _bounds.Right - 50)
                            {
                                var edgeDistance = 0f;
                                if (command.Position.X < _bounds.Left + 50)
                                {
                                    edgeDistance = command.Position.X - (_bounds.Left + 50);
                                }
                                else
                                {
                                    edgeDistance = command.Position.X - (_bounds.Right - 50);
                                }
                                // Negating the distance scrolls toward the edge being approached.
                                // With Left = 0 and X = 20, edgeDistance is -30, so velocity is 30
                                // × EdgeScrollFactor, clamped to ±MaxEdgeScrollVelocity.
                                _velocity = edgeDistance *
                                    -TimelineStageController
    .Tuning.EdgeScrollFactor;
                                _velocity =
                                Math.Min(
                                        Math.Max(-TimelineStageController
                                            .Tuning.MaxEdgeScrollVelocity,
                                        _velocity),
                                    TimelineStageController.Tuning.MaxEdgeScrollVelocity);
                            }
                            else
                            {
                                // Moving back out of the edge margins stops edge scrolling at
                                // once.
                                _velocity = 0;
                            }
                        }
                    }
                    else if (_dragAxis == TimelineStageController.DragAxis.Vertical
                        && deltaY != 0)
                    {
                        // Dragging upward (positive distance) zooms in and dragging downward zooms
                        // out, by reciprocal factors. With VerticalZoomDistance 200, 100 up gives
                        // 1.5 and 100 down gives 1/1.5.
                        var verticalDistance
                            = command.StartPosition.Y -
                                 command.Position.Y;
                        double zoomFactor;
                        if (verticalDistance
                            > 0)
                        {
                            zoomFactor
= 1d + verticalDistance / TimelineStageController.Tuning.VerticalZoomDistance;
                        }
                        else
                        {
                            zoomFactor
                            = 1d / (1d - verticalDistance / TimelineStageController
                                        .Tuning
                                            .VerticalZoomDistance);
                        }
                        var dragZoom
                            = Math.Min(Math.Max(_scaleAtDragStart * zoomFactor, 0.5), 4000.0);
                        // Vertical zoom is anchored at the drag's start X, so the time under the
                        // original press point stays fixed.
                        ZoomTo(dragZoom,
command.StartPosition.X);
                        RequestRedraw();
                    }
                }
                // Updated after every pan command, including start and finish, so both the next
                // delta and the edge-scroll re-drag in Step use the latest pointer position.
                _lastDragPosition = command.Position;
                _lastDragTime = DateTime.UtcNow;
            }
        }
    }
}
