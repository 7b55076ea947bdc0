/*
 * Tracks which rows of a depth-ordered row model are collapsed or hidden, and staggers their
 * redraws so that hiding or showing a branch is animated. Each row has a RowState kept at the same
 * index as the model's rows, and four model event handlers keep the two lists aligned. Collapsing
 * a row walks its following deeper rows and raises their HiddenCount; expanding lowers it again.
 * Rows that become hidden or shown are scheduled with growing delays. A per-frame handler
 * registered with the view asks the model to redraw each row once its animation time has passed.
 */
using System;
using System.Collections.Generic;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;

namespace Ixlerio.___xxx________xx_xxx___
{
    public class _x_xx_xxx__xx__xx_x_x_
    {
        /// <summary>
        /// Per-row state. HiddenCount counts the collapsed rows above this one whose branch
        /// contains it, so the row is hidden while it is above zero. AnimationEnd is the UTC time
        /// at which the row's pending redraw falls due.
        /// </summary>
        private class RowState
        {
            public bool IsCollapsed;

            public int HiddenCount;

            public DateTime AnimationEnd;
        }

        private _xxx_xx__x_x_xx__x_ _model;

        private IIxlerioWrapperView _view;

        /// <summary>
        /// Indexed like the model's rows; the model event handlers insert and remove entries to
        /// keep that alignment.
        /// </summary>
        private List<RowState> _rows = new List<RowState>();

        /// <summary>
        /// Indices of rows with a redraw still due; the frame handler drains it.
        /// </summary>
        private HashSet<int> _animatingRows = new HashSet<int>();

        private const float AnimationFactor = 0.6f;

        private void StartTimer()
        {
            _view.RegisterFrameHandler(OnTimerTick);
        }

        /// <summary>
        /// Rows are first collected and only removed after the loop, because removing them from the
        /// set while enumerating it would throw.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            if (_animatingRows.Count == 0)
            {
                return;
            }
            List<int> list = new List<int>();
            foreach (int item in _animatingRows)
            {
                if (_rows[item].AnimationEnd < DateTime.UtcNow)
                {
                    list.Add(item);
                    InvalidateRow(item);
                }
            }
            foreach (int item2 in list)
            {
                _animatingRows.Remove(item2);
            }
        }

        /// <summary>
        /// A delay of 0 redraws the row at once and clears any pending animation; any other delay
        /// is turned into a step count and a due time, and the row is left for the frame handler.
        /// </summary>
        private void ScheduleRow(int row, int delay)
        {
            if (delay == 0)
            {
                _rows[row].AnimationEnd = DateTime.MinValue;
                InvalidateRow(row);
                if (_animatingRows.Contains(row))
                {
                    _animatingRows.Remove(row);
                }
                return;
            }
            int num = GetStepCount(delay);
            // Each step adds 33 ms, so a delay of 3 becomes 3 steps and a redraw about 99 ms from
            // now.
            _rows[row].AnimationEnd = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * num);
            if (!_animatingRows.Contains(row))
            {
                _animatingRows.Add(row);
            }
        }

        /// <summary>
        /// Because delay is an int, the doubling thresholds give 1 step for 1, 2 for 2, 3 for 3–4,
        /// 4 for 5–9, 5 for 10–19, and so on up to 9 steps for 154 or more. Negative values give 1.
        /// </summary>
        private int GetStepCount(int delay)
        {
            if (delay < 1.2f)
            {
                return 1;
            }
            if (delay < 2.4f)
            {
                return 2;
            }
            if (delay < 4.8f)
            {
                return 3;
            }
            if (delay < 9.6f)
            {
                return 4;
            }
            if (delay < 19.2f)
            {
                return 5;
            }
            if (delay < 38.4f)
            {
                return 6;
            }
            if (delay < 76.8f)
            {
                return 7;
            }
            if (delay < 153.6f)
            {
                return 8;
            }
            return 9;
        }

        ~_x_xx_xxx__xx__xx_x_x_()
        {
            _view.UnregisterFrameHandler(OnTimerTick);
        }

        public _x_xx_xxx__xx__xx_x_x_(_xxx_xx__x_x_xx__x_ model, IIxlerioWrapperView view)
        {
            _model = model;
            _view = view;
            _model._x_xxxx_x_x_xxx____xx_xx += OnRowsInserted;
            _model._x__xx_xxx_____x_xx_x__ += OnRowActivated;
            _model._xxx_xx_x_xx__xxxx_x____ += OnRowsRemoved;
            _model.__x_x_____x__x_x__xxxx_ += OnRowContentChanged;
            _x_x_x___xxxxxxxxxx_x__();
            StartTimer();
        }

        /// <summary>
        /// Drops all collapse and animation state and creates one fresh, visible, expanded entry
        /// per model row.
        /// </summary>
        public void _x_x_x___xxxxxxxxxx_x__()
        {
            _rows.Clear();
            _animatingRows.Clear();
            for (int i = 0; i < _model.___x____xxxx__xx_xx_; i++)
            {
                _rows.Add(new RowState());
            }
        }

        public void _xxx___xxx_xxx__xx_x___x()
        {
            int num = 0;
            foreach (RowState row in _rows)
            {
                _ = row.HiddenCount;
                num++;
            }
        }

        /// <summary>
        /// Rows at or past the model's count are ignored, so a row that has since been removed is
        /// not passed to the model.
        /// </summary>
        private void InvalidateRow(int row)
        {
            if (row < _model.___x____xxxx__xx_xx_)
            {
                _model._x____xxx__x__x_x_xx_x__(row, ___xx_____x_x_xx___x_xx_._xx_xx__x__x_xx______xxx, new SavedSelectionState(new SavedSelectionStateBuilder()));
            }
        }

        /// <summary>
        /// Does nothing for rows that fail the model check or are already collapsed. The walk
        /// covers the rows after this one until it reaches one at the same depth or shallower.
        /// </summary>
        public void ________xx_x___x__xxxxxx(int row, bool animate)
        {
            if (!_model._x_x___x__x____x_x_x__x(row))
            {
                return;
            }
            if (_rows[row].IsCollapsed)
            {
                return;
            }
            _rows[row].IsCollapsed = true;
            InvalidateRow(row);
            int num = _model.___xx_x_x____xxx____x(row);
            int num2 = 0;
            for (int i = row + 1; i < _model.___x____xxxx__xx_xx_; i++)
            {
                if (_model.___xx_x_x____xxx____x(i) <= num)
                {
                    break;
                }
                _rows[i].HiddenCount++;
                // Only rows going from visible to hidden are scheduled. Rows already hidden under
                // a nested collapsed row just have their count raised.
                if (_rows[i].HiddenCount == 1)
                {
                    int childRow = i;
                    // With animation, newly hidden rows get delays 0, 1, 2, 3 in order, so the
                    // first redraws at once and the later ones after about 33, 66 and 99 ms.
                    int delay = ((!animate) ? 0 : (num2++));
                    ScheduleRow(childRow, delay);
                }
            }
        }

        /// <summary>
        /// Rows that stay hidden under a nested collapsed row keep a count above zero and are not
        /// scheduled.
        /// </summary>
        public void __xx_x___x_x_xx_xxxx__x(int row, bool animate)
        {
            _rows[row].IsCollapsed = false;
            InvalidateRow(row);
            int num = 0;
            int depth = _model.___xx_x_x____xxx____x(row);
            // This walk stops at the first row whose HiddenCount is zero or at the end of the
            // branch by depth.
            for (int i = row + 1; i < _rows.Count; i++)
            {
                if (_rows[i].HiddenCount == 0 || _model.___xx_x_x____xxx____x(i) <= depth)
                {
                    break;
                }
                _rows[i].HiddenCount--;
                if (_rows[i].HiddenCount == 0)
                {
                    int childRow = i;
                    int delay = ((!animate) ? 0 : (num++));
                    ScheduleRow(childRow, delay);
                }
            }
        }

        /// <summary>
        /// Indices past the end count as not collapsed.
        /// </summary>
        public bool ___xxxx_x_x_xx___xx_xxx_(int row)
        {
            if (row >= _rows.Count)
            {
                return false;
            }
            return _rows[row].IsCollapsed;
        }

        /// <summary>
        /// Returns the last index of the run of hidden rows that directly follows row, or row
        /// itself if the next row is visible. For example, if rows 5 and 6 are hidden and row 7 is
        /// visible, row 4 gives 6.
        /// </summary>
        public int __xxxx__x__x__x_____x_x(int row)
        {
            int num = row;
            for (int i = row + 1; i < _rows.Count && _rows[i].HiddenCount != 0; i++)
            {
                num = i;
            }
            return num;
        }

        /// <summary>
        /// With includeAnimating, a row whose redraw is still due reports the opposite of its
        /// count. A row that was just hidden still reads as visible, and one just shown still reads
        /// as hidden, until its animation ends.
        /// </summary>
        public bool ___xx____xx___xx___xxx__(int row, bool includeAnimating)
        {
            if (row >= _rows.Count)
            {
                return false;
            }
            bool flag = _rows[row].HiddenCount > 0;
            if (includeAnimating && _rows[row].AnimationEnd > DateTime.UtcNow)
            {
                flag = !flag;
            }
            return flag;
        }

        /// <summary>
        /// New rows start visible and expanded. Inserting each one at the same index keeps them in
        /// order.
        /// </summary>
        private void OnRowsInserted(object sender, _x_xxx__xxxxxxx___x_xxxx e)
        {
            int index = e.___x_xxxxx_xx_xxx__x__x;
            for (int i = 0; i < e.___x_____x__xxx__x_xx__x; i++)
            {
                _rows.Insert(index, new RowState());
            }
        }

        /// <summary>
        /// When a hidden row is activated, the nearest earlier row that is collapsed and itself
        /// visible is expanded without animation. This is done once per event, so the row can stay
        /// hidden if a nested collapsed row still covers it.
        /// </summary>
        private void OnRowActivated(object sender, _x_xxx__xxxxxxx___x_xxxx e)
        {
            int num = e.___x_xxxxx_xx_xxx__x__x;
            if (___xx____xx___xx___xxx__(num, false))
            {
                for (int num2 = num - 1; num2 >= 0; num2--)
                {
                    if (___xxxx_x_x_xx___xx_xxx_(num2) && !___xx____xx___xx___xxx__(num2, false))
                    {
                        __xx_x___x_x_xx_xxxx__x(num2, false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The pending set is cleared first because its indices would no longer line up once the
        /// range is removed.
        /// </summary>
        private void OnRowsRemoved(object sender, _x_xxx__xxxxxxx___x_xxxx e)
        {
            _animatingRows.Clear();
            _rows.RemoveRange(e.___x_xxxxx_xx_xxx__x__x, e.___x_____x__xxx__x_xx__x);
        }

        private void OnRowContentChanged(object sender, _x_xxx__xxxxxxx___x_xxxx e)
        {
            // The flag is true only when a following row exists and is currently hidden.
            bool flag = e.___x_xxxxx_xx_xxx__x__x < _rows.Count - 1 && _rows[e.___x_xxxxx_xx_xxx__x__x + 1].HiddenCount > 0;
            // A collapsed row is expanded without animation if it no longer passes the model check
            // that collapsing needs, or if no hidden row follows it.
            if (_rows[e.___x_xxxxx_xx_xxx__x__x].IsCollapsed && (!_model._x_x___x__x____x_x_x__x(e.___x_xxxxx_xx_xxx__x__x) || !flag))
            {
                __xx_x___x_x_xx_xxxx__x(e.___x_xxxxx_xx_xxx__x__x, false);
            }
        }

        /// <summary>
        /// Walks the branch under row by depth, like the collapse walk, and reports whether any row
        /// in it lies within first..last inclusive.
        /// </summary>
        internal bool ___xx_x_x_xx___xxxxxx___(int row, int first, int last)
        {
            int num = _model.___xx_x_x____xxx____x(row);
            for (int i = row + 1; i < _model.___x____xxxx__xx_xx_; i++)
            {
                if (_model.___xx_x_x____xxx____x(i) <= num)
                {
                    break;
                }
                if (i >= first && i <= last)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
