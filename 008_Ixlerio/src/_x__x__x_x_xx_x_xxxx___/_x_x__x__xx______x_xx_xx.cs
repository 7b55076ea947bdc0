/*
 * Tracks which grid rows are expanded and how many expanded ancestors cover each row, keeping one
 * state entry per grid row. Expanding a row raises the cover count of each of its descendants, and
 * collapsing lowers it. When a count crosses between zero and one, that row is refreshed at once
 * or queued with a delay that grows with its place in the run. A timer tick from the view
 * refreshes queued rows once their time passes. Grid insert, remove, change and update events keep
 * the state list aligned and collapse rows whose children no longer qualify.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    /// <summary>
    /// Tracks expanded rows and the timed reveal of their nested rows.
    /// </summary>
    public class _x_x__x__xx______x_xx_xx {
        _x_x__x____xxxx_x_xx___ grid;
        Ixlerio._xxxx_x___xxx_x__x_xx_xx.IIxlerioWrapperView view;

        const float Ratio = 0.6f;

        /// <summary>
        /// Parallel to the grid rows: index i holds the state for grid row i.
        /// </summary>
        List<RowState> rows = new List<RowState>();
        /// <summary>
        /// Row indices whose refresh is waiting for its reveal time; OnTick drains it.
        /// </summary>
        HashSet<int> pendingRows = new HashSet<int>();

        public _x_x__x__xx______x_xx_xx(_x_x__x____xxxx_x_xx___ owner,
            Ixlerio._xxxx_x___xxx_x__x_xx_xx.IIxlerioWrapperView wrapperView) {
            grid = owner;
            view = wrapperView;

            // Internal event subscribers
            grid.__x_xxx_x__x_xx_x_x_xxx += OnRowsInserted;
            grid._x_xxx_x_x__xxx_x__x += OnRowChanged;

            grid._x____xx__x_x___x_xx__xx += OnRowsRemoved;
            grid._xx_x__x___x_x___x___x__ += OnRowUpdated;

            // The state list is built before the tick is hooked, so OnTick never sees an empty
            // list for existing rows.
            ___x__xx__xxx__xx______x();

            Subscribe();
        }

        /// <summary>
        /// Detaches OnTick from the view's tick event when this object is finalized.
        /// </summary>
        ~_x_x__x__xx______x_xx_xx() {
            view._xxx_x_x__xx_xx_x___x_xx(OnTick);
        }

        /// <summary>
        /// Drops all state and queued reveals and creates one fresh entry per current grid row, all
        /// collapsed with cover count zero.
        /// </summary>
        public void ___x__xx__xxx__xx______x() {
            rows.Clear();
            pendingRows.Clear();

            for (int i = 0; i < grid._xx_xx__x_x_xx_x___x_xx; i++) {
                rows.Add(new RowState());
            }
        }

        public void ____xxxxxxx__xxxx_x_() {
            int count = 0;

            foreach (RowState row in rows) {
                _ = row.Depth;
                count++;
            }
        }

        void Subscribe() {
            view._____xxx_xxx_x_xx_x___xx(OnTick);
        }

        void OnTick(object sender, EventArgs e) {
            if (pendingRows.Count == 0) {
                return;
            }

            // Due rows are collected first and removed after the loop, because removing from a
            // HashSet while enumerating it throws.
            List<int> finished = new List<int>();
            foreach (int row in pendingRows) {
                if (rows[row].RevealAt < DateTime.UtcNow) {
                    finished.Add(row);
                    RefreshRow(row);
                }
            }
            foreach (int row in finished) {
                pendingRows.Remove(row);
            }
        }

        void ScheduleReveal(int row, int order) {
            // Order 0 refreshes now and resets RevealAt to MinValue, so the pending check in the
            // nested-state query never treats this row as waiting.
            if (order == 0) {
                RefreshRow(row);
                pendingRows.Remove(row);
                rows[row].RevealAt = DateTime.MinValue;
            } else {
                // Rescheduling overwrites an earlier reveal time; for example, order 5 gives 4
                // steps, so the reveal comes 132 ms from now.
                int steps = StepsFor(order);
                rows[row].RevealAt = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);
                if (!pendingRows.Contains(row)) {
                    pendingRows.Add(row);
                }
            }
        }

        /// <summary>
        /// Thresholds double from 1.2, so a run of rows gets delays that grow roughly with the log
        /// of its position: order 1 gives 1, 2 gives 2, 3–4 give 3, 5–9 give 4, and so on, up to 9
        /// from order 154.
        /// </summary>
        int StepsFor(int order) {
            if (order < 1.2f) {
                return 1;
            }
            if (order < 2.4f) {
                return 2;
            }
            if (order < 4.8f) {
                return 3;
            }
            if (order < 9.6f) {
                return 4;
            }
            if (order < 19.2f) {
                return 5;
            }
            if (order < 38.4f) {
                return 6;
            }
            if (order < 76.8f) {
                return 7;
            }
            if (order < 153.6f) {
                return 8;
            }
            return 9;
        }

        void RefreshRow(int row) {
            // Skips indices beyond the grid's row count, for example rows queued before rows were
            // removed from the grid.
            if (row < grid._xx_xx__x_x_xx_x___x_xx) {
                grid.__xxxx_x______x_xx_xxx(
                    row,
                    _x_x____xxx_x_xxxxx___x_._____xxx__xx__xx_____xx,
                    new _xxx___xxxx__xx_xx_____(new ___xx_____x_xxx____x____()));
            }
        }

        public void _x___xx___x__x_xx_x_x__x(int row, bool staggered) {
            if (grid._____xxx__x_x_xx_x_x____(row)) {
                // Expanding an already expanded row would count its descendants twice, so it
                // returns early.
                if (rows[row].Expanded) {
                    return;
                }
                rows[row].Expanded = true;
                RefreshRow(row);

                int level = grid.__xxx___x_____xx__x__(row);
                int order = 0;
                // Descendants are the following rows whose level is deeper than this row's level;
                // the walk stops at the first row at the same or a shallower level.
                for (int child = row + 1; child < grid._xx_xx__x_x_xx_x___x_xx; child++) {
                    if (grid.__xxx___x_____xx__x__(child) <= level) {
                        break;
                    }
                    rows[child].Depth++;
                    // Only rows that move from zero to one cover take an order value, so the first
                    // such row gets order 0 and is refreshed at once, and later ones get 1, 2, and
                    // so on.
                    if (rows[child].Depth == 1) {
                        ScheduleReveal(child, staggered ? order++ : 0);
                    }
                }
            }
        }

        public void _x____x____x_____x___(int row, bool staggered) {
            // Unlike expanding, there is no already-collapsed check, so callers must only collapse
            // an expanded row, or the cover counts drift.
            rows[row].Expanded = false;
            RefreshRow(row);

            int level = grid.__xxx___x_____xx__x__(row);
            int order = 0;
            // Stops at the first row that is not a deeper descendant, or at the first uncovered
            // row.
            for (int child = row + 1; child < rows.Count; child++) {
                if (grid.__xxx___x_____xx__x__(child) <= level || rows[child].Depth == 0) {
                    break;
                }
                rows[child].Depth--;
                // A row is queued only when its last covering ancestor goes away, which mirrors
                // the zero-to-one rule used when expanding.
                if (rows[child].Depth == 0) {
                    ScheduleReveal(child, staggered ? order++ : 0);
                }
            }
        }

        public bool _xxx_xxx_x_xxxxx_x(int row) {
            if (row >= rows.Count) {
                return false;
            }
            return rows[row].Expanded;
        }

        public int _x_x___x_xxx__x_x_x_xxx(int row) {
            // Returns the index of the last row in the unbroken run of covered rows after row, or
            // row itself if the next row is uncovered or absent.
            int last = row;
            for (int child = row + 1; child < rows.Count; child++) {
                if (rows[child].Depth == 0) {
                    break;
                }
                last = child;
            }
            return last;
        }

        public bool __xxxx_x___x_xx_x_xx_x_x(int row, bool pending) {
            if (row >= rows.Count) {
                return false;
            }
            bool nested = rows[row].Depth > 0;
            // While a reveal is still pending, the result is flipped, so a row whose count just
            // crossed zero keeps reporting its earlier state until its reveal time passes.
            if (pending && rows[row].RevealAt > System.DateTime.UtcNow) {
                nested = !nested;
            }
            return nested;
        }

        void OnRowsInserted(object sender, _xx_x__xx_xx_xx__x__xx_x e) {
            int index = e._x__xx_xxx___xxxxxx_x_x_;
            for (int i = 0; i < e._xxxxxxx_____xxxx_xxx_x_; i++) {
                // Repeated inserts at one index add count new uncovered, collapsed entries
                // starting at that position.
                rows.Insert(index, new RowState());
            }
        }

        void OnRowChanged(object sender, _xx_x__xx_xx_xx__x__xx_x e) {
            int index = e._x__xx_xxx___xxxxxx_x_x_;

            // Only covered rows trigger this: it scans upward for the nearest earlier row that is
            // expanded but not itself covered, collapses it without a stagger, and stops.
            if (__xxxx_x___x_xx_x_xx_x_x(index, false)) {
                for (int parent = index - 1; parent >= 0; parent--) {
                    if (_xxx_xxx_x_xxxxx_x(parent) && !__xxxx_x___x_xx_x_xx_x_x(parent, false)) {
                        _x____x____x_____x___(parent, false);
                        return;
                    }
                }
            }
        }

        void OnRowsRemoved(object sender, _xx_x__xx_xx_xx__x__xx_x e) {
            // Queued indices would point at shifted or missing rows after the removal, so all
            // pending reveals are dropped.
            pendingRows.Clear();
            rows.RemoveRange(e._x__xx_xxx___xxxxxx_x_x_, e._xxxxxxx_____xxxx_xxx_x_);
        }

        void OnRowUpdated(object sender, _xx_x__xx_xx_xx__x__xx_x e) {
            // Has children only when a next row exists and is covered; the last row never counts.
            bool hasChildren = e._x__xx_xxx___xxxxxx_x_x_ < rows.Count - 1 && rows[e._x__xx_xxx___xxxxxx_x_x_ + 1].Depth > 0;
            if(rows[e._x__xx_xxx___xxxxxx_x_x_].Expanded) {
                // An expanded row is collapsed when the grid check on it now fails or when nothing
                // follows it under cover.
                if(!grid._____xxx__x_x_xx_x_x____(e._x__xx_xxx___xxxxxx_x_x_) || !hasChildren) {
                    _x____x____x_____x___(e._x__xx_xxx___xxxxxx_x_x_, false);
                }
            }
        }

        /// <summary>
        /// Returns true if any descendant of row lies in first..last inclusive; for example, with
        /// row 3 at level 0, rows 4–6 at level 1 and row 7 at level 0, the range 6..9 matches at
        /// row 6.
        /// </summary>
        internal bool _xxxx_x_x_xxxxxxx_x_x_xx(int row,
            int first, int last) {
            int level = grid.__xxx___x_____xx__x__(row);
            for (int child = row + 1; child < grid._xx_xx__x_x_xx_x___x_xx; child++) {
                if (grid.__xxx___x_____xx__x__(child) <= level) {
                    break;
                }
                if (child >= first &&
                    child <= last) {
                    return true;
                }
            }
            return false;
        }

        class RowState {
            public bool Expanded;
            /// <summary>
            /// Number of expanded ancestors covering this row; zero means no expanded ancestor.
            /// </summary>
            public int Depth;
            public DateTime RevealAt;
        }
    }
}
