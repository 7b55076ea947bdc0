/*
 * Tracks fold state for each line of a document in a list indexed by line number: which header
 * lines are collapsed and how many collapsed headers are hiding each line. Collapse and Expand
 * walk the block of lines after a header whose indent value exceeds the header's. They adjust
 * hidden counts and ask the document to redraw lines whose visibility changed, either at once or
 * after a short staggered delay. Delayed lines wait in a pending set, which the view's timer tick
 * drains once their end time has passed. Document events keep the list aligned with inserts and
 * removals, and they undo folds that an edit makes invalid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using _xxxxx____x_x_x___xx_xx_ = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxxxx____x_x_x___xx_xx_;
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class FoldStateController
    {
        private _xxxxx____x_x_x___xx_xx_ _document;
        private Ixlerio.IIxlerioWrapperView _view;
        private const float AnimationFactor = 0.6f;
        /// <summary>
        /// Hooks OnTimerTick to the view's timer; the finalizer removes the same handler.
        /// </summary>
        private void SubscribeTimer()
        {
            _view.____x_xxxx_x____x_xx__xx(OnTimerTick);
        }
        private void OnTimerTick(object sender, System.EventArgs e)
        {
            if (_pendingLines.Count == 0)
            {
                return;
            }
            // Finished lines are collected first and removed afterwards, because removing from a
            // HashSet while enumerating it throws.
            System.Collections.Generic.List<int> finished = new System.Collections.Generic.List<int>();
            foreach (int line in _pendingLines)
            {
                // A line is redrawn once its end time has passed; until then IsHidden with
                // animation reports the line's previous visibility.
                if (_lineStates[line].AnimationEnd < System.DateTime.UtcNow)
                {
                    finished.Add(line);
                    InvalidateLine(line);
                }
            }
            foreach (int line in finished)
            {
                _pendingLines.Remove(line);
            }
        }
        /// <summary>
        /// Order 0 redraws the line now and cancels any pending delay for it. Higher orders push
        /// the redraw later, so the lines of one fold appear or vanish one after another.
        /// </summary>
        private void ScheduleRefresh(int line, int order)
        {
            if (order == 0)
            {
                InvalidateLine(line);
                if (_pendingLines.Contains(line))
                {
                    _pendingLines.Remove(line);
                    // Resetting to default, which is DateTime.MinValue, stops IsHidden from
                    // flipping this line's visibility.
                    _lineStates[line].AnimationEnd = default(System.DateTime);
                    return;
                }
            }
            else
            {
                int steps = GetDelaySteps(order);
                // Each step is 33 ms: order 5 gives 4 steps, so the line is redrawn after about
                // 132 ms.
                _lineStates[line].AnimationEnd = System.DateTime.UtcNow + System.TimeSpan.FromMilliseconds((double)(33 * steps));
                if (!_pendingLines.Contains(line))
                {
                    _pendingLines.Add(line);
                }
            }
        }
        /// <summary>
        /// Maps order to a step count that grows by one each time order doubles past 1.2: 1 gives
        /// 1, 2 gives 2, 3–4 give 3, 5–9 give 4, and so on up to 9 steps from 154 onward. The int
        /// order is converted to float for each comparison.
        /// </summary>
        private int GetDelaySteps(int order)
        {
            if (order < 1.2f)
            {
                return 1;
            }
            if (order < 2.4f)
            {
                return 2;
            }
            if (order < 4.8f)
            {
                return 3;
            }
            if (order < 9.6f)
            {
                return 4;
            }
            if (order < 19.2f)
            {
                return 5;
            }
            if (order < 38.4f)
            {
                return 6;
            }
            if (order < 76.8f)
            {
                return 7;
            }
            if (order < 153.6f)
            {
                return 8;
            }
            return 9;
        }
        ~FoldStateController()
        {
            _view.___xx____xx____x___xxx_x(OnTimerTick);
        }
        /// <summary>
        /// Holds one state per document line, with the index equal to the line number; the insert
        /// and remove handlers keep it aligned.
        /// </summary>
        private System.Collections.Generic.List<FoldStateController.LineState> _lineStates = new System.Collections.Generic.List<FoldStateController.LineState>();
        /// <summary>
        /// Line numbers waiting for a delayed redraw; each of them has AnimationEnd set in the
        /// future.
        /// </summary>
        private System.Collections.Generic.HashSet<int> _pendingLines = new System.Collections.Generic.HashSet<int>();
        /// <summary>
        /// The four document handlers keep the state list in step with the document, and Reset
        /// builds one fresh state per line before the timer is hooked.
        /// </summary>
        public FoldStateController(_xxxxx____x_x_x___xx_xx_ document, Ixlerio.IIxlerioWrapperView view)
        {
            _document = document;
            _view = view;
            _document._xx_x__xxx_x______x_xx__ += new System.EventHandler<______xxx____xx___x___x>(OnLinesInserted);
            _document._x_x_x_xx__x_xxx_x__xx_x += new System.EventHandler<______xxx____xx___x___x>(OnLineChanged);
            _document.___x_xx____x_xx_____x_x += new System.EventHandler<______xxx____xx___x___x>(OnLinesRemoved);
            _document.__xxxxx___xx_x__x_xxx_xx += new System.EventHandler<______xxx____xx___x___x>(OnLineUpdated);
            Reset();
            SubscribeTimer();
        }
        /// <summary>
        /// Drops all fold state, leaving every line expanded and visible, and sizes the list to the
        /// document's current line count.
        /// </summary>
        public void Reset()
        {
            _lineStates.Clear();
            _pendingLines.Clear();
            for (int i = 0; i < _document._xx___xx_xxx__xx_xxxx__x; i++)
            {
                _lineStates.Add(new FoldStateController.LineState());
            }
        }
        public void ScanStates()
        {
            int count = 0;
            foreach (FoldStateController.LineState state in _lineStates)
            {
                _ = state.HiddenCount;
                count++;
            }
        }
        /// <summary>
        /// Lines at or past the document's count are skipped, so a delayed redraw for a line that
        /// no longer exists does nothing.
        /// </summary>
        private void InvalidateLine(int line)
        {
            if (line < _document._xx___xx_xxx__xx_xxxx__x)
            {
                _document._xx_____xx____xx__x____(line, _x_x_x__x_xx______xxx__x._xx_xxxxxxxxxxx_xxxxx__x, new RemarkRange(new ____x__xx__x____xxx__x_x()));
            }
        }
        /// <summary>
        /// Acts only when the document's check on the line passes and the line is not already
        /// collapsed, so repeated calls do not stack hidden counts.
        /// </summary>
        public void Collapse(int line, bool animate)
        {
            if (_document.____x_x__xx__x___xxxx_(line))
            {
                if (_lineStates[line].IsCollapsed)
                {
                    return;
                }
                _lineStates[line].IsCollapsed = true;
                InvalidateLine(line);
                int indent = _document._xx___x__x_xxxx_x_xxx_x(line);
                int nextOrder = 0;
                // The block ends at the first following line whose indent value is not greater
                // than the header's; nested lines belong to the block too.
                for (int child = line + 1; child < _document._xx___xx_xxx__xx_xxxx__x; child++)
                {
                    if (_document._xx___x__x_xxxx_x_xxx_x(child) <= indent)
                    {
                        break;
                    }
                    // HiddenCount counts the collapsed headers hiding the line. Only the change
                    // from 0 to 1 makes a line newly hidden and needs a redraw; a line already
                    // hidden by an inner fold just gets a higher count.
                    _lineStates[child].HiddenCount++;
                    if (_lineStates[child].HiddenCount == 1)
                    {
                        int target = child;
                        int order;
                        // With animation, newly hidden lines get orders 0, 1, 2, … in file order.
                        // The first is redrawn at once and the rest at 33, 66, 99, 99 ms and so
                        // on.
                        if (!animate)
                        {
                            order = 0;
                        }
                        else
                        {
                            order = nextOrder;
                            nextOrder = order + 1;
                        }
                        ScheduleRefresh(target, order);
                    }
                }
            }
        }
        /// <summary>
        /// Unlike Collapse, this makes no check on the line or its current state. It clears
        /// IsCollapsed, redraws the header, then releases one hidden count from each line of the
        /// hidden run below it.
        /// </summary>
        public void Expand(int line, bool animate)
        {
            _lineStates[line].IsCollapsed = false;
            InvalidateLine(line);
            int indent = _document._xx___x__x_xxxx_x_xxx_x(line);
            int nextOrder = 0;
            // Expanding walks the block under the header and stops at its end or at the first
            // visible line.
            for (int child = line + 1; child < _lineStates.Count; child++)
            {
                if (_document._xx___x__x_xxxx_x_xxx_x(child) <= indent || _lineStates[child].HiddenCount == 0)
                {
                    break;
                }
                _lineStates[child].HiddenCount--;
                // Only lines whose count reaches 0 become visible; lines still hidden by another
                // collapsed header keep a positive count and are not redrawn.
                if (_lineStates[child].HiddenCount == 0)
                {
                    int target = child;
                    int order;
                    if (!animate)
                    {
                        order = 0;
                    }
                    else
                    {
                        order = nextOrder;
                        nextOrder = order + 1;
                    }
                    ScheduleRefresh(target, order);
                }
            }
        }
        /// <summary>
        /// Lines past the end of the state list count as not collapsed.
        /// </summary>
        public bool IsCollapsed(int line)
        {
            if (line >= _lineStates.Count)
            {
                return false;
            }
            return _lineStates[line].IsCollapsed;
        }
        /// <summary>
        /// Returns the last line of the unbroken run of hidden lines right after the given line.
        /// When the next line is visible or there is none, it returns the line itself; indent is
        /// not checked.
        /// </summary>
        public int GetLastHiddenLine(int line)
        {
            int last = line;
            for (int child = line + 1; child < _lineStates.Count; child++)
            {
                if (_lineStates[child].HiddenCount == 0)
                {
                    break;
                }
                last = child;
            }
            return last;
        }
        /// <summary>
        /// With includeAnimation, a line whose delayed redraw is still pending reports its previous
        /// visibility until AnimationEnd passes. A just-hidden line reads as visible, and a
        /// just-revealed line reads as hidden.
        /// </summary>
        public bool IsHidden(int line, bool includeAnimation)
        {
            if (line >= _lineStates.Count)
            {
                return false;
            }
            bool hidden = _lineStates[line].HiddenCount > 0;
            if (includeAnimation && _lineStates[line].AnimationEnd > System.DateTime.UtcNow)
            {
                hidden = !hidden;
            }
            return hidden;
        }
        /// <summary>
        /// Inserted lines get fresh states, expanded and visible, at the insertion index; entries
        /// for the following lines move to higher indices.
        /// </summary>
        private void OnLinesInserted(object sender, ______xxx____xx___x___x e)
        {
            int index = e.___x__xxxxxxx__x_x__xxx;
            for (int i = 0; i < e._xxxx_x__xxxx_x_xx_xx_xx; i++)
            {
                _lineStates.Insert(index, new FoldStateController.LineState());
            }
        }
        /// <summary>
        /// When an edited line is hidden, the nearest collapsed header above it that is itself
        /// visible is expanded without animation. Edits to visible lines change nothing.
        /// </summary>
        private void OnLineChanged(object sender, ______xxx____xx___x___x e)
        {
            int line = e.___x__xxxxxxx__x_x__xxx;
            if (IsHidden(line, false))
            {
                for (int i = line - 1; i >= 0; i--)
                {
                    if (IsCollapsed(i) && !IsHidden(i, false))
                    {
                        Expand(i, false);
                        return;
                    }
                }
            }
        }
        private void OnLinesRemoved(object sender, ______xxx____xx___x___x e)
        {
            // Pending line numbers are dropped before the removal, because every index after the
            // removed range moves.
            _pendingLines.Clear();
            _lineStates.RemoveRange(e.___x__xxxxxxx__x_x__xxx, e._xxxx_x__xxxx_x_xx_xx_xx);
        }
        /// <summary>
        /// A collapsed header is expanded without animation when the document's check no longer
        /// passes for it, or when the line right after it is not hidden. For the last line,
        /// hasHiddenChildren is false, so a collapsed last line is always expanded.
        /// </summary>
        private void OnLineUpdated(object sender, ______xxx____xx___x___x e)
        {
            bool hasHiddenChildren = e.___x__xxxxxxx__x_x__xxx < _lineStates.Count - 1 && _lineStates[e.___x__xxxxxxx__x_x__xxx + 1].HiddenCount > 0;
            if (_lineStates[e.___x__xxxxxxx__x_x__xxx].IsCollapsed)
            {
                if (!_document.____x_x__xx__x___xxxx_(e.___x__xxxxxxx__x_x__xxx) || !hasHiddenChildren)
                {
                    Expand(e.___x__xxxxxxx__x_x__xxx, false);
                }
            }
        }
        /// <summary>
        /// Reports whether any line of the header's block, found with the same indent rule as
        /// Collapse, lies within first..last inclusive; the walk stops at the end of the block.
        /// </summary>
        internal bool HasChildInRange(int header, int first, int last)
        {
            int indent = _document._xx___x__x_xxxx_x_xxx_x(header);
            for (int child = header + 1; child < _document._xx___xx_xxx__xx_xxxx__x; child++)
            {
                if (_document._xx___x__x_xxxx_x_xxx_x(child) <= indent)
                {
                    break;
                }
                if (child >= first && child <= last)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// IsCollapsed marks a collapsed header, HiddenCount is the number of collapsed headers
        /// hiding the line, and AnimationEnd is when a pending delayed redraw is due.
        /// </summary>
        private class LineState
        {
            public bool IsCollapsed;
            public int HiddenCount;
            public System.DateTime AnimationEnd;
        }
    }
}
