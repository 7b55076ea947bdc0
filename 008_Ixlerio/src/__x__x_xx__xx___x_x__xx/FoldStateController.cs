using System;
using System.Collections.Generic;
using Ixlerio._xxxxxx_xxxxx_xx_xx;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public class FoldStateController
    {
        private _xxxxx_x_x_____xx__x_xx document;
        private IIxlerioWrapperView view;

        private List<LineState> lineStates = new List<LineState>();
        private HashSet<int> animatingLines = new HashSet<int>();

        public FoldStateController(_xxxxx_x_x_____xx__x_xx document, IIxlerioWrapperView view)
        {
            this.document = document;
            this.view = view;
            this.document.___xx_x___xx_x__x___x_ += new EventHandler<__x_xxxx__xxxxx__xxx___x>(OnLinesInserted);
            this.document.__xxx_xxx__xxxx_x_x += new EventHandler<__x_xxxx__xxxxx__xxx___x>(OnLineFocused);
            this.document.__x_x__xxx__xx__x_xx___x += new EventHandler<__x_xxxx__xxxxx__xxx___x>(OnLinesRemoved);
            this.document.______x_x_xxxx_xxx_xx_xx += new EventHandler<__x_xxxx__xxxxx__xxx___x>(OnLineEdited);
            // States must exist before the first tick or redraw, because every handler indexes
            // lineStates by document line.
            ______x_xx_____xxx__x_();
            SubscribeToTimer();
        }

        /// <summary>
        /// Removal matches the earlier subscription because delegates with the same target and
        /// method compare equal.
        /// </summary>
        ~FoldStateController()
        {
            view._x__xxx____x____xxx_xxx(new EventHandler(OnTimerTick));
        }

        private void SubscribeToTimer()
        {
            view.__xxx____xxx_x_xxxx___xx(new EventHandler(OnTimerTick));
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            if (animatingLines.Count == 0)
            {
                return;
            }

            // Finished lines are gathered first, because removing from a HashSet while enumerating
            // it throws.
            List<int> finished = new List<int>();
            foreach (int line in animatingLines)
            {
                if (lineStates[line].AnimationEnd < DateTime.UtcNow)
                {
                    finished.Add(line);
                    InvalidateLine(line);
                }
            }

            foreach (int line in finished)
            {
                animatingLines.Remove(line);
            }
        }

        /// <summary>
        /// A delay index of zero redraws at once and cancels any pending animation. Otherwise only
        /// the end time is set, and the tick redraws the line later.
        /// </summary>
        private void ScheduleLineAnimation(int line, int delayIndex)
        {
            if (delayIndex == 0)
            {
                lineStates[line].AnimationEnd = DateTime.MinValue;
                InvalidateLine(line);
                if (animatingLines.Contains(line))
                {
                    animatingLines.Remove(line);
                }
            }
            else
            {
                int steps = GetAnimationSteps(delayIndex);
                // Each step is 33 ms. For example, index 3 gives 3 steps, which is 99 ms.
                lineStates[line].AnimationEnd = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);
                if (!animatingLines.Contains(line))
                {
                    animatingLines.Add(line);
                }
            }
        }

        /// <summary>
        /// Thresholds double from 1.2, so the delay grows roughly with the log of the index. 0 or 1
        /// gives 1, 10 gives 5, and 153 or more caps at 9 (297 ms).
        /// </summary>
        private int GetAnimationSteps(int delayIndex)
        {
            if (delayIndex < 1.2f)
            {
                return 1;
            }
            if (delayIndex < 2.4f)
            {
                return 2;
            }
            if (delayIndex < 4.8f)
            {
                return 3;
            }
            if (delayIndex < 9.6f)
            {
                return 4;
            }
            if (delayIndex < 19.2f)
            {
                return 5;
            }
            if (delayIndex < 38.4f)
            {
                return 6;
            }
            if (delayIndex < 76.8f)
            {
                return 7;
            }
            if (delayIndex < 153.6f)
            {
                return 8;
            }
            return 9;
        }

        /// <summary>
        /// Rebuilds one default state per document line and drops all collapsed flags.
        /// </summary>
        public void ______x_xx_____xxx__x_()
        {
            lineStates.Clear();
            animatingLines.Clear();
            for (int i = 0; i < document.___x__xx__x__x__x__x__x; i++)
            {
                lineStates.Add(new LineState());
            }
        }

        public void ___x___x__xx_x____xxx__x()
        {
            int index = 0;
            foreach (LineState state in lineStates)
            {
                _ = state.HiddenDepth;
                index++;
            }
        }

        private void InvalidateLine(int line)
        {
            if (line < document.___x__xx__x__x__x__x__x)
            {
                document.___x_xx______xx_xx_xxxxx(line, _x_xx_xx____xxxx____x__x.__xx_xx_xxxxx, new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x()));
            }
        }

        public void _xxx___x_______x_xxxx__x(int line, bool animate)
        {
            if (!document.___xx__x_xxxxx_x_xx____(line))
            {
                return;
            }

            // An already collapsed line returns here, so HiddenDepth is never raised twice for one
            // collapse.
            if (lineStates[line].IsCollapsed)
            {
                return;
            }

            lineStates[line].IsCollapsed = true;
            InvalidateLine(line);

            int level = document._x__xxxx_x_xxx___xx_____(line);
            int counter = 0;
            for (int i = line + 1; i < document.___x__xx__x__x__x__x__x; i++)
            {
                // The run ends at the first line whose level is not deeper than the collapsed
                // line's level.
                if (document._x__xxxx_x_xxx___xx_____(i) <= level)
                {
                    break;
                }

                // HiddenDepth counts the collapsed ancestors hiding a line. Only the change from 0
                // to 1 animates, so lines already hidden stay untouched.
                lineStates[i].HiddenDepth++;
                if (lineStates[i].HiddenDepth == 1)
                {
                    // The counter advances only for newly hidden lines, which staggers them in
                    // order.
                    int delayIndex = animate ? counter++ : 0;
                    ScheduleLineAnimation(i, delayIndex);
                }
            }
        }

        public void __xxxxx_x___xx__xx__x___(int line, bool animate)
        {
            lineStates[line].IsCollapsed = false;
            InvalidateLine(line);

            int counter = 0;
            int level = document._x__xxxx_x_xxx___xx_____(line);
            // Walks the contiguous hidden run within the line's subtree. A line still hidden by
            // another collapsed ancestor keeps a nonzero depth.
            for (int i = line + 1; i < lineStates.Count; i++)
            {
                if (lineStates[i].HiddenDepth == 0 || document._x__xxxx_x_xxx___xx_____(i) <= level)
                {
                    break;
                }

                lineStates[i].HiddenDepth--;
                if (lineStates[i].HiddenDepth == 0)
                {
                    int delayIndex = animate ? counter++ : 0;
                    ScheduleLineAnimation(i, delayIndex);
                }
            }
        }

        public bool _xx_xx____xxxxxxxxx__x_x(int line)
        {
            if (line >= lineStates.Count)
            {
                return false;
            }
            return lineStates[line].IsCollapsed;
        }

        /// <summary>
        /// Returns the line itself when the next line is not hidden.
        /// </summary>
        public int ___xx__x__x_xx__xxxxxxx_(int line)
        {
            int last = line;
            for (int i = line + 1; i < lineStates.Count; i++)
            {
                if (lineStates[i].HiddenDepth == 0)
                {
                    break;
                }
                last = i;
            }
            return last;
        }

        public bool ___x_xx_xxxxxxx_xxx_x__x(int line, bool considerAnimation)
        {
            if (line >= lineStates.Count)
            {
                return false;
            }

            bool hidden = lineStates[line].HiddenDepth > 0;
            // While an animation is pending, the line keeps its previous visibility until the end
            // time passes.
            if (considerAnimation && lineStates[line].AnimationEnd > DateTime.UtcNow)
            {
                hidden = !hidden;
            }
            return hidden;
        }

        private void OnLinesInserted(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            int index = e.___xxxxx_xx_xx__x_xx_xx_;
            for (int i = 0; i < e.__xxxxxx___xxx__x_______; i++)
            {
                // Inserted lines start visible and expanded.
                lineStates.Insert(index, new LineState());
            }
        }

        private void OnLineFocused(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            int index = e.___xxxxx_xx_xx__x_xx_xx_;
            if (___x_xx_xxxxxxx_xxx_x__x(index, false))
            {
                // Expands only the nearest visible collapsed line above, without animation, then
                // stops.
                for (int i = index - 1; i >= 0; i--)
                {
                    if (_xx_xx____xxxxxxxxx__x_x(i) && !___x_xx_xxxxxxx_xxx_x__x(i, false))
                    {
                        __xxxxx_x___xx__xx__x___(i, false);
                        return;
                    }
                }
            }
        }

        private void OnLinesRemoved(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            // Indices shift after removal, so pending animations are dropped instead of redrawn.
            animatingLines.Clear();
            // The range starts at the event index.
            lineStates.RemoveRange(e.___xxxxx_xx_xx__x_xx_xx_, e.__xxxxxx___xxx__x_______);
        }

        private void OnLineEdited(object sender, __x_xxxx__xxxxx__xxx___x e)
        {
            // Only the next line is checked, and the bounds test keeps it from reading past the
            // end.
            bool hasHiddenChildren = e.___xxxxx_xx_xx__x_xx_xx_ < lineStates.Count - 1 && lineStates[e.___xxxxx_xx_xx__x_xx_xx_ + 1].HiddenDepth > 0;
            if (lineStates[e.___xxxxx_xx_xx__x_xx_xx_].IsCollapsed)
            {
                if (!document.___xx__x_xxxxx_x_xx____(e.___xxxxx_xx_xx__x_xx_xx_) || !hasHiddenChildren)
                {
                    __xxxxx_x___xx__xx__x___(e.___xxxxx_xx_xx__x_xx_xx_, false);
                }
            }
        }

        /// <summary>
        /// True when any descendant of the line falls within first..last inclusive.
        /// </summary>
        internal bool __xx____xxxx_xx____x__xx(int line, int first, int last)
        {
            int level = document._x__xxxx_x_xxx___xx_____(line);
            for (int i = line + 1; i < document.___x__xx__x__x__x__x__x; i++)
            {
                if (document._x__xxxx_x_xxx___xx_____(i) <= level)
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

        private class LineState
        {
            public bool IsCollapsed;
            public int HiddenDepth;
            /// <summary>
            /// The default DateTime.MinValue never counts as a pending animation.
            /// </summary>
            public DateTime AnimationEnd;
        }
    }
}
