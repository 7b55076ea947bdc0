/*
 * Computes where a directional caret move lands on the sheet and applies it to the current
 * selection. The public jump method runs JumpOnce one or more times. JumpOnce pushes a snapshot of
 * the selection onto a shared stack, asks _xxxx_x___xxx__xx_xxxx__ for the destination, and then
 * rewrites the selection's two ends and its third position field. _xxxx_x___xxx__xx_xxxx__ picks a
 * move helper for each direction, hit-tests cell geometry for the page-style steps, and snaps the
 * result into view. GetBackwardDirection and GetForwardDirection let _____xx_____xx_xx_xx__x find
 * the neighbours of a position on either side. The flag property reads and writes the top entry of
 * the same stack that JumpOnce pushes to.
 */
using SkiaSharp;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using System;
using System.Linq;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx;

public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable
{
    private CaretDirection GetBackwardDirection(CaretDirection direction)
    {
        switch (direction)
        {
            case CaretDirection._____x__xx___x_xxxx_xx:
                return CaretDirection._____x__xx___x_xxxx_xx;
            case CaretDirection.________x_x_xx______:
                return CaretDirection._____x__xx___x_xxxx_xx;

            case CaretDirection._x_xx_xx_x____xx_xxxxx_:
                return CaretDirection._x_xx_xx_x____xx_xxxxx_;
            case CaretDirection._xx__x_xxx_xx__xx_x__x_:
                return CaretDirection._x_xx_xx_x____xx_xxxxx_;

            case CaretDirection.__x_xxxx__x_xxxxxxx_x:
                return CaretDirection.__x_xxxx__x_xxxxxxx_x;
            case CaretDirection._x_xx___x__x_x_xxxxx___:
                return CaretDirection.__x_xxxx__x_xxxxxxx_x;

            case CaretDirection._x__xx_x____xx_x__x__x:
                return CaretDirection._x__xx_x____xx_x__x__x;
            case CaretDirection.__x_xxxxx__x_x_x_xx__:
                return CaretDirection._x__xx_x____xx_x__x__x;

            case CaretDirection._x_x_x_x____xxxxxxxx_x_x:
                return CaretDirection._x_x_x_x____xxxxxxxx_x_x;
            case CaretDirection.____xxxx_xx__xxxxxxx_xx:
                return CaretDirection._x_x_x_x____xxxxxxxx_x_x;

            default:
                return direction;
        }
    }

    private CaretDirection GetForwardDirection(CaretDirection direction)
    {
        switch (direction)
        {
            case CaretDirection._____x__xx___x_xxxx_xx:
                return CaretDirection.________x_x_xx______;
            case CaretDirection.________x_x_xx______:
                return CaretDirection.________x_x_xx______;

            case CaretDirection._x_xx_xx_x____xx_xxxxx_:
                return CaretDirection._xx__x_xxx_xx__xx_x__x_;
            case CaretDirection._xx__x_xxx_xx__xx_x__x_:
                return CaretDirection._xx__x_xxx_xx__xx_x__x_;

            case CaretDirection.__x_xxxx__x_xxxxxxx_x:
                return CaretDirection._x_xx___x__x_x_xxxxx___;
            case CaretDirection._x_xx___x__x_x_xxxxx___:
                return CaretDirection._x_xx___x__x_x_xxxxx___;

            case CaretDirection._x__xx_x____xx_x__x__x:
                return CaretDirection.__x_xxxxx__x_x_x_xx__;
            case CaretDirection.__x_xxxxx__x_x_x_xx__:
                return CaretDirection.__x_xxxxx__x_x_x_xx__;

            case CaretDirection._x_x_x_x____xxxxxxxx_x_x:
                return CaretDirection.____xxxx_xx__xxxxxxx_xx;
            case CaretDirection.____xxxx_xx__xxxxxxx_xx:
                return CaretDirection.____xxxx_xx__xxxxxxx_xx;

            default:
                return direction;
        }
    }

    /// <summary>
    /// Finds the positions one step before and one step after position along the axis of direction,
    /// and returns them ordered as lower and upper. If the guard fails, or position already sits on
    /// the region's start or end on a side, that side stays equal to position.
    /// </summary>
    public void _____xx_____xx_xx_xx__x(__xx_x____xxxxxx_xx___x_ position, CaretDirection direction, out __xx_x____xxxxxx_xx___x_ lower, out __xx_x____xxxxxx_xx___x_ upper)
    {
        lower = position;
        upper = position;

        // When this check fails, the method returns with lower and upper both equal to position,
        // which is a zero-width range.
        if (!___x____x_xx__xxxx_x_xxx(position, direction))
        {
            return;
        }

        // start and end are the limits of the region derived from position's first component.
        // Stepping is skipped at these limits, so the range never extends past them.
        _xx_xx_x_x_x_xxxx_xx_x_._xx_x_xxx__x_x_x_xx____(_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(position.__xx__xxx___x__x_x_____), false, out var start, out var end);

        var backward = GetBackwardDirection(direction);
        var forward = GetForwardDirection(direction);

        // Moving backward from start is not attempted; position itself serves as the backward
        // neighbour.
        var position1 = position == start
            ? position
            : _xxxx_x___xxx__xx_xxxx__(backward, position);

        // Moving forward from end is not attempted either, so a position equal to both start and
        // end gives lower == upper == position.
        var position2 = position == end
            ? position
            : _xxxx_x___xxx__xx_xxxx__(forward, position);

        // Return both positions, the lower one first.
        if (position1 <= position2)
        {
            lower = position1;
            upper = position2;
        }
        else
        {
            lower = position2;
            upper = position1;
        }
    }

    public __xx_x____xxxxxx_xx___x_ _xxxx_x___xxx__xx_xxxx__(CaretDirection moveDirection, __xx_x____xxxxxx_xx___x_ origin)
    {
        // Each of these four sets decides one class of behaviour: the hit-test x value (isLeft or
        // isUp), the sign of page steps (isDown), and the final alignment (isLeft, isRight).
        bool isLeft = _____x_xx____xxxx_x___x.Contains(moveDirection);
        bool isRight = _xxx__xx______xxx__xx_x.Contains(moveDirection);
        bool isUp = _xxx_x__xx___xx__xx____x.Contains(moveDirection);
        bool isDown = ___x_x__x__x___xx_______.Contains(moveDirection);

        // Compute the position
        var rc = origin;

        // Get the cell bounds
        var bounds = _x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(origin);

        // The centre of the origin cell is the reference point. Page steps measure their vertical
        // offset from current.Y, and the retry loop compares the new cell's MidY against it.
        var current = new SKPoint(bounds.MidX, bounds.MidY);

        // This is the x value used for hit-testing in the page cases. It comes from one of two
        // fields, chosen by whether the move is in the isLeft or isUp set.
        var step = isLeft || isUp
             ? __x__xx_xx__x_x__xx_x___._x_xxxxx_x___xxx_xx_x__
             : __x__xx_xx__x_x__xx_x___._x__xxx___x_x____x_xxx__;

        float stepTop;
        int visibleWindow = ((int)_x_____xx_xxx___x_xxx_xx._xxx_x_xxx_xx__x___().Height) - (__x_x___xx_x_x_xxxx__ * 2);

        switch (moveDirection)
        {
            case CaretDirection._____x__xx___x_xxxx_xx:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(rc, -1);
                break;
            case CaretDirection._x_xx_xx_x____xx_xxxxx_:

                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = __xx_____x_xxx_x___xx_xx(rc, -1, false);
                break;

            case CaretDirection.__x_xxxx__x_xxxxxxx_x:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = ____xxxx_x___xx__x_x___(rc, -1);
                break;
            // This direction runs its own helper and then applies a correction when the result
            // lands on second coordinate 0.
            case CaretDirection._x_xxxx_x___x_x_xx_x__xx:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = ___xx___x___xx_x_xx_x__x(rc);
                // The correction below runs only when the helper returned 0 in the second
                // coordinate, the same coordinate that firstRow and headerRow are compared with.
                if (rc._xx___x__x___x__x_x_____ == 0)
                {
                    string title = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(rc.__xx__xxx___x__x_x_____);

                    // When the property on _xx_xx_x_x_x_xxxx_xx_x_ is true, firstRow is forced to
                    // 0, and control falls through to the header-row check below.
                    int firstRow = _xx_xx_x_x_x_xxxx_xx_x_._x_xx__x_xxxxxxxxx__xxx ? 0 : _xxxxx_x___xx___xx_____x.___x_xxx_x_xxx_xx__xxxxx(title);

                    // A positive firstRow clamps rc to firstRow. That happens either when the
                    // helper did not move at all, or when origin was below firstRow. If origin was
                    // already at or above firstRow, the 0 result is kept.
                    if (firstRow > 0)
                    {
                        if (origin == rc)
                        {
                            rc = new(rc.__xx__xxx___x__x_x_____, firstRow);
                        }
                        else if (origin._xx___x__x___x__x_x_____ > firstRow)
                        {
                            rc = new(rc.__xx__xxx___x__x_x_____, firstRow);
                        }
                    }
                    else if (!_xx_x_xxx__xxx_xx__x_x_._x__x_x___xxxx___x_x_)
                    {
                        // Header row is hidden, we have to jump over it.
                        int headerRow = _xxxxx_x___xx___xx_____x._xx_xx___xxx_xxx__x___x(title);

                        // The result moves down to headerRow only when headerRow is greater than
                        // the current second coordinate. Otherwise it is left alone.
                        if (headerRow > rc._xx___x__x___x__x_x_____)
                        {
                            rc = new(rc.__xx__xxx___x__x_x_____, headerRow);
                        }
                    }
                }
                break;

            case CaretDirection.________x_x_xx______:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = __xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(rc, 1);
                break;
            case CaretDirection._xx__x_xxx_xx__xx_x__x_:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = __xx_____x_xxx_x___xx_xx(rc, 1, false);
                break;
            case CaretDirection._x_xx___x__x_x_xxxxx___:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = ____xxxx_x___xx__x_x___(rc, 1);
                break;
            case CaretDirection._xxxx___xx__x_xx___xx__x:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = _____x__x_xxxxx__x__x(rc);
                break;
            case CaretDirection._x_x_x_x____xxxxxxxx_x_x:
            case CaretDirection.____xxxx_xx__xxxxxxx_xx:
            case CaretDirection.__x__xxx___xx_x_xx__x_xx:
            case CaretDirection._xx_x__x_xx__xx____xxx:

                // direction is the sign of the vertical offset: +1 when moveDirection is in the
                // isDown set and -1 otherwise. stepTop is multiplied by it everywhere below.
                int direction = isDown ? 1 : -1;
                if (moveDirection == CaretDirection.____xxxx_xx__xxxxxxx_xx || moveDirection == CaretDirection._x_x_x_x____xxxxxxxx_x_x)
                {
                    stepTop = __x_x___xx_x_x_xxxx__ * .25f;
                }
                else
                {
                    stepTop = visibleWindow;
                }
                // Hit-tests the cell at the step x and at the y offset from the origin centre,
                // without the trailing bool option.
                rc = _x_x___x__x__x_x_x__xxx._xx__x__x_x_x_xxx____(step, current.Y + stepTop * direction, false);

                // Adjust start and end
                rc = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(rc, SnapMode.______x_x__x___x_xxx, _xxx_xx__x_xx_x_xx_xx_, false, false, true);

                var newBounds = _x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(rc);

                float newY = newBounds.MidY;
                int tries = 0;
                bool done = false;

                // Repeats while the snapped cell's centre has not yet moved past the origin centre
                // in the move's direction, for example when the snap pulled the cell back onto the
                // starting row.
                while (
                    (isDown && newY <= current.Y)
                    || (!isDown && newY >= current.Y))
                {
                    bool needToAddMore = false;

                    // Converts the candidate y, shifted by __x___xx_xx_x_xxx_x_x_, into the
                    // second-coordinate index that the predicate below examines.
                    int startWindowRow = __x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(
                        current.Y + stepTop * direction - __x___xx_xx_x_xxx_x_x_,
                        out float _, false);

                    // Check if are close to the bottom and so need to shift the viewport.
                    if (_x_xxx_xxxxxxxx_x_xx_x._xxxxxxx__xx_xx__x___xx_(startWindowRow, false))
                    {
                        needToAddMore = true;

                        // While the predicate holds for startWindowRow, stepTop grows in
                        // increments of 10 and the index is recomputed, so the offset only ever
                        // increases.
                        while (_x_xxx_xxxxxxxx_x_xx_x._xxxxxxx__xx_xx__x___xx_(startWindowRow, false))
                        {
                            stepTop += 10f;
                            startWindowRow = __x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(current.Y + stepTop * direction - __x___xx_xx_x_xxx_x_x_, out float _, false);
                        }
                    }

                    // If the predicate did not force growth, stepTop is still raised by 10. Each
                    // pass therefore widens the offset, which is what lets the loop make progress.
                    if (!needToAddMore)
                    {
                        stepTop += 10f;
                    }

                    // The hit-test and snap are redone with the enlarged offset, and newY is taken
                    // from the new cell so the loop condition can be checked again.
                    rc = _x_x___x__x__x_x_x__xxx._xx__x__x_x_x_xxx____(step, current.Y + stepTop * direction, false);

                    rc = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(rc, SnapMode.______x_x__x___x_xxx, _xxx_xx__x_xx_x_xx_xx_, false, false, true);

                    newBounds = _x_x___x__x__x_x_x__xxx._xxxx___x____xxx_xx___(rc);

                    newY = newBounds.MidY;
                    tries++;

                    // The loop stops after 100 passes. Since each pass adds at least 10, at least
                    // 1000 extra units have been added by then. done marks that the cell never
                    // moved past the origin.
                    if (tries == 100)
                    {
                        done = true;
                        break;
                    }
                }

                // If we are at the last cell we should also try if we can shift our viewport even more so
                // that the row actually appears at the top
                if (done)
                {
                    // When the retries ran out, rc may be replaced by the region's extreme cell.
                    // Downward moves use outRight, and other moves use outBottom. The replacement
                    // happens only if origin's first component is at or beyond that cell's first
                    // component on the relevant side.
                    if (isDown)
                    {
                        var outRight = _xx_xx_x_x_x_xxxx_xx_x_.__x__xx_x___xxxxx_x__xxx(_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(origin));
                        if (origin.__xx__xxx___x__x_x_____ >= outRight.__xx__xxx___x__x_x_____)
                        {
                            __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                            rc = outRight;
                        }
                    }
                    else
                    {
                        var outBottom = _xx_xx_x_x_x_xxxx_xx_x_._xx_x__xxx_xxxxx_xx_x_xx(_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x__x_xx_x_xx___xx(origin));
                        if (origin.__xx__xxx___x__x_x_____ <= outBottom.__xx__xxx___x__x_x_____)
                        {
                            __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                            rc = outBottom;
                        }
                    }
                }


                break;

            case CaretDirection._x__xx_x____xx_x__x__x:
                // This pair moves through _x_x__x_x_xx__xx____xx by -1 or +1 and, unlike the other
                // cases, leaves the shared flag untouched.
                rc = _x_x__x_x_xx__xx____xx(rc, -1);
                break;
            case CaretDirection.__x_xxxxx__x_x_x_xx__:
                rc = _x_x__x_x_xx__xx____xx(rc, 1);
                break;
            case CaretDirection._xxxxx_xx_____x_x_x_xxx:
                {
                    // Jump to first cell
                    __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;

                    var screenInfos = _xx_xx_x_x_x_xxxx_xx_x_.__xxx___x______xxxx_____();
                    // The lookup returns -1 when origin matches no entry. Any other value indexes
                    // screenInfos directly.
                    var currentInfoIndex = _xx_____xxxx_xx__x_x__.___x__x__xxxx__x_xxxx_x_(origin, screenInfos);
                    if (currentInfoIndex == -1)
                    {
                        // Column is hidden
                        currentInfoIndex = 0;
                    }
                    // The destination is the first-cell field of the matched entry. After an
                    // unmatched lookup, that is the entry at index 0.
                    rc = screenInfos[currentInfoIndex]._x__x_x_xxxx_x_xxx_xxxx;
                }
                break;
            case CaretDirection.___x_xxxxxx_xxx___x__x__:
                {
                    // Jump to last cell
                    __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;

                    var screenInfos = _xx_xx_x_x_x_xxxx_xx_x_.__xxx___x______xxxx_____();
                    var currentInfoIndex = _xx_____xxxx_xx__x_x__.___x__x__xxxx__x_xxxx_x_(origin, screenInfos);
                    if (currentInfoIndex == -1)
                    {
                        // Column is hidden
                        currentInfoIndex = screenInfos.Count - 1;
                    }
                    // Here the destination is the last-cell field. After an unmatched lookup, the
                    // last entry (Count - 1) is used.
                    rc = screenInfos[currentInfoIndex]._xxxx_x_xxx____xx__x_xx_;
                }
                break;
            case CaretDirection.__xx_x___xxx__xxxx_x_x:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = ___x___x_x_____xxxxx__xx(rc, 1);
                break;
            case CaretDirection._xxx_______xx_x_xx_xxx_x:
                __x__xx_xx__x_x__xx_x___.__x_xxxxxxxx_xx_xxx__x_ = true;
                rc = ___x___x_x_____xxxxx__xx(rc, -1);
                break;
        }

        // The alignment is chosen by the first rule that matches: the two jump directions, then
        // the isLeft set, then the isRight set, then the default mode.
        SnapMode alignment;
        if (moveDirection == CaretDirection.___x_xxxxxx_xxx___x__x__)
        {
            // Jumped to the last row in the column, so
            // we want to make sure the destination
            // cell is aligned to the bottom.
            alignment = SnapMode.__x____x____xx__x__x_x__;
        }
        else if (moveDirection == CaretDirection._xxxxx_xx_____x_x_x_xxx)
        {
            // Jumped to the first row in the column, so
            // we want to make sure the destination
            // cell is shown immediately below any
            // frozen headers.
            alignment = SnapMode.__x___xxxx_x_xxxxxxxx_;
        }
        else if (isLeft)
        {
            // isLeft moves share the alignment of the jump to the last cell.
            alignment = SnapMode.__x____x____xx__x__x_x__;
        }
        else if (isRight)
        {
            // isRight moves share the alignment of the jump to the first cell.
            alignment = SnapMode.__x___xxxx_x_xxxxxxxx_;
        }
        else
        {
            // Every remaining direction uses the default mode, which is also the mode the page
            // loop snaps with.
            alignment = SnapMode.______x_x__x___x_xxx;
        }

        // A final snap is applied to every outcome, including directions that no case handled, so
        // the returned position always passes through this adjustment.
        rc = _x_xxx_xxxxxxxx_x_xx_x.___xx_x__xxxx__xxxx____(rc, alignment, _xxx_xx__x_xx_x_xx_xx_, false, false, true);

        return rc;
    }

    // Jump around arrows
    public void __xxxx_xxx______xx__x(CaretDirection direction, bool extend, bool refresh)
    {
        if (direction != CaretDirection._____x__xx___x_xxxx_xx && direction != CaretDirection.________x_x_xx______ && direction != CaretDirection._x_xx_xx_x____xx_xxxxx_ && direction != CaretDirection._xx__x_xxx_xx__xx_x__x_)
        {
            JumpOnce(direction, extend, refresh);
            return;
        }

        // These record the bounds of the selection's two corner cells before the first jump, to
        // serve as a baseline.
        var thing3 = _x_x___x__x__x_x_x__xxx.__xxxxx__x__xx____xxx_xx(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_);
        var thing = _x_x___x__x__x_x_x__xxx.__xxxxx__x__xx____xxx_xx(__x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x);

        JumpOnce(direction, extend, refresh);

        // After the first jump, up to 10 more are made, 11 in total. They continue while both
        // corners keep the same Left and Bottom as the baseline. A repeat stops as soon as either
        // edge of either corner differs.
        for (int i = 0; i < 10; i++)
        {
            var thing4 = _x_x___x__x__x_x_x__xxx.__xxxxx__x__xx____xxx_xx(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_);
            var thing2 = _x_x___x__x__x_x_x__xxx.__xxxxx__x__xx____xxx_xx(__x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x);

            if (thing3.Left != thing4.Left || thing.Left != thing2.Left || thing3.Bottom != thing4.Bottom || thing.Bottom != thing2.Bottom)
            {
                break;
            }

            JumpOnce(direction, extend, refresh);
        }
    }

    /// <summary>
    /// Performs one move: it snapshots the selection, computes the destination, and rewrites the
    /// selection's two ends and the third position field. It returns early when extending is
    /// refused or when the destination call reports a change while extending.
    /// </summary>
    private void JumpOnce(CaretDirection direction, bool extend, bool refresh)
    {
        // When extending and this check succeeds, nothing is pushed or changed. The out value is
        // not used on this path.
        if (extend && _xx_xx_x_x_x_xxxx_xx_x_._x__xx_______x___xx_xx(__x__xxxxx_xxxxxx_xxx___, out string numberFormat))
        {
            return;
        }

        // A snapshot is pushed before any selection field changes. This keeps the stack top, which
        // the flag property reads, tied to this move.
        _x___x___xxxx_x_xx_x____();

        // horizontal is true for directions in the isLeft or isUp sets. It decides which end of
        // the selection the move starts from and which end the third field follows.
        bool horizontal = _____x_xx____xxxx_x___x.Contains(direction) || _xxx_x__xx___xx__xx____x.Contains(direction);

        // The move starts from the _x___xx end when horizontal is true and from the _xxx___ end
        // otherwise.
        var position = _xxxx_x___xxx__xx_xxxx__(direction, horizontal ? __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ : __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____);

        // changed reports whether the call substituted a range. endRow then holds that range's
        // first and last cells, which override the ends below.
        var changed = _xx_xx_x_x_x_xxxx_xx_x_._xxx_x_xx__x__xxx__x_x_(position, out var endRow, out numberFormat, SnapMode.______x_x__x___x_xxx, true);
        // While extending, a reported change is finished with the (false, true) update and nothing
        // else is written.
        if (changed && extend)
        {
            __xxxxx__x_xxx____x___x(false, true);
            return;
        }

        // Without extend, the third field follows the destination.
        if (!extend)
        {
            __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = position;
        }
        else if (__xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ != __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____)
        {
            // When extending a selection whose ends differ, horizontal moves keep the larger of
            // the third field and the _xxx___ end. Other moves keep the smaller of it and the
            // _x___xx end.
            if (horizontal)
            {
                __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ > __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ ? __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ : __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____;
            }
            else
            {

                __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ < __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ ? __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ : __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____;
            }
        }

        // Both ends collapse onto the destination. Only the third field can keep extension
        // information from before the move.
        __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = position;

        // This runs only when extend is false, because the extend case returned above. The ends
        // are replaced by endRow's two cells, and the third field takes the first cell for
        // horizontal moves or the last cell otherwise.
        if (changed)
        {
            __xxx__xxxxxx_xx__xxxx_._x___xx_x_xx_xx__x_x____ = endRow._x__x_x_xxxx_x_xxx_xxxx;
            __xxx__xxxxxx_xx__xxxx_._xxx___xxx__x___x_x____ = endRow._xxxx_x_xxx____xx__x_xx_;

            if (horizontal)
            {
                __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = endRow._x__x_x_xxxx_x_xxx_xxxx;
            }
            else
            {
                __xxx__xxxxxx_xx__xxxx_.__x___x_x_x_x_xx____x_ = endRow._xxxx_x_xxx____xx__x_xx_;
            }
        }

        // This update runs for every move that got past the early returns, with the extend flag
        // passed through.
        __xxxxx__x_xxx____x___x(false, extend);

        // A caller can suppress the refresh, for example to batch several JumpOnce calls.
        if (refresh)
        {
            ___xx_xxxxxxxxx__xx___x_();
        }
    }

    private int _xx___x_x_x_xxx____x___x { get; set; }
    /// <summary>
    /// This flag lives on the snapshot at the top of the stack. Reading it with an empty stack
    /// throws. Writing it with an empty stack does nothing.
    /// </summary>
    private bool _x_x___xx__xx_xx_x___xx_
    {
        get
        {
            // The stack is empty here only when no snapshot has been pushed since it was last
            // emptied.
            if (___x_x___x_____x__xxxxx_.Count == 0)
            {
                throw new Exception(_xxx__x___x__xxx____x___("¥\u009F\u0086\u009Clx{6iK\u000BU\\4g\u00194/7\u000F\t\u000C2ééýýËÌÔóË·¥½½¢\u009D\u009D\u0085\u0092w_g{UMl^\\*,7y\u0017\u000E\u001A\u001D\u0013öþ±ùñß\u008DÇÚ´¬´÷½\u0090\u009E\u0080\u0095p)cc\u007FQI", "\u0099ë¬²~'\u0088z=ð\nÒ"));
            }
            return ___x_x___x_____x__xxxxx_.Peek()._x_x_xx_x__x____x_x_x_xx;
        }
        set
        {
            // Unlike the getter, the setter drops the value silently when there is no snapshot to
            // hold it.
            if (___x_x___x_____x__xxxxx_.Count == 0)
            {
                return;
            }
            ___x_x___x_____x__xxxxx_.Peek()._x_x_xx_x__x____x_x_x_xx = value;
        }
    }

    /// <summary>
    /// Pushes a new snapshot built from the current selection. When the check on the selection's
    /// two corners returns true, it reports a formatted message that includes the selection's text.
    /// </summary>
    private void _x___x___xxxx_x_xx_x____()
    {
        // A snapshot is pushed before the check, so the push happens whatever the check's result.
        ___x_x___x_____x__xxxxx_.Push(new __x____x_x_____xx__x____(__x__xxxxx_xxxxxx_xxx___));
        // The report takes the message built from the string and the selection's text, plus the
        // code 5604. The snapshot is not affected by it.
        if (_xx_xx_x_x_x_xxxx_xx_x_._xx__xx___xxxx__x_xx_x(__x__xxxxx_xxxxxx_xxx___._xx_x_x_xx_xx_x___xx_, __x__xxxxx_xxxxxx_xxx___._x_xxx__xx___xxxx__x__x, false, false))
        {
            _x____x_x_x_xxx_xxx_xx_.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xxx__x___x__xxx____x___("&\u000FëéþüÍ\u0087\u0083\u0095ÿ¶¸¢·\u00ADµ\u0099\u0095\u008Ff*xk?IX@\u001B-/p51\u0010\u0002\u0017\t¡éû¶ßÁÌÛ×\u0090¨½¦µ\u0081\u0086\u0094»uu}zn`BPVX#ct", "óx\u0091x~¢V·áí£") + $"{__x__xxxxx_xxxxxx_xxx___}", Array.Empty<object>()), 5604);
        }
    }
}
