/*
 * Tracks fold state per line for a BracketFolder and times how lines slide as folds open and
 * close. foldStates holds one FoldState per line and is kept in step with the folder by the four
 * line-event handlers that the constructor subscribes. pokeCount counts the folded ancestors that
 * cover a line. Folding or unfolding can stagger those lines with slide deadlines in steps of 33
 * ms. Tick, run on each view update, drops finished slides from folds and refreshes their Z
 * override.
 */
using Ixlerio.GUI;
using System;
using System.Collections.Generic;
using System.Linq;
using static Ixlerio.Datums.BracketExpander;

namespace Ixlerio.CodeEditing
{
    public class BracketExpander
    {
        private BracketFolder folder;
        private IIxlerioWrapperView view;

        const float Z_SLIDE = 0.6f;

        void AddHandlers()
        {
            view.AddUpdateHandler(Tick);
        }

        /// <summary>
        /// Finished lines are gathered first and removed afterwards, because removing from a
        /// HashSet while enumerating it throws InvalidOperationException.
        /// </summary>
        private void Tick(object sender, EventArgs e)
        {
            if (folds.Count == 0)
                return;

            List<int> stoppedSliding = new List<int>();
            foreach (int foldLineIndex in folds)
            {
                FoldState fold = foldStates[foldLineIndex];
                if (fold.slideDest < DateTime.UtcNow)
                {
                    stoppedSliding.Add(foldLineIndex);
                    UpdateZ(foldLineIndex);
                }
            }
            foreach (int foldLineIndex in stoppedSliding)
            {
                folds.Remove(foldLineIndex);
            }
        }

        /// <summary>
        /// A bubbleDepth of 0 ends any slide at once. Otherwise the deadline is now plus 33 ms
        /// times Magnitude, so a depth of 3 gives Magnitude 3 and a 99 ms slide.
        /// </summary>
        void UpdateZ(int lineIndex, int bubbleDepth)
        {
            if (bubbleDepth == 0)
            {
                foldStates[lineIndex].slideDest = DateTime.MinValue;
                UpdateZ(lineIndex);
                if (folds.Contains(lineIndex))
                    folds.Remove(lineIndex);
            }
            else
            {
                int mag = Magnitude(bubbleDepth);
                foldStates[lineIndex].slideDest = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * mag);
                if (!folds.Contains(lineIndex))
                    folds.Add(lineIndex);
            }
        }

        /// <summary>
        /// Maps a depth to 1..9 on doubling thresholds: 1 gives 1, 2 gives 2, 3 and 4 give 3, 5 to
        /// 9 give 4, 10 to 19 give 5, 20 to 38 give 6, 39 to 76 give 7, 77 to 153 give 8, and 154
        /// or more give 9.
        /// </summary>
        int Magnitude(int mag)
        {
            if (mag < 1.2f)
                return 1;
            else if (mag < 2.4f)
                return 2;
            else if (mag < 4.8f)
                return 3;
            else if (mag < 9.6f)
                return 4;
            else if (mag < 19.2f)
                return 5;
            else if (mag < 2 * 19.2f)
                return 6;
            else if (mag < 4 * 19.2f)
                return 7;
            else if (mag < 8 * 19.2f)
                return 8;
            return 9;
        }

        /// <summary>
        /// Detaches Tick from the view when this object is finalized.
        /// </summary>
        ~BracketExpander()
        {
            view.RemoveUpdateHandler(Tick);
        }

        public BracketExpander(BracketFolder f, IIxlerioWrapperView view)
        {
            folder = f;
            this.view = view;

            folder.lineAdditionHandlers += LineAdded;
            folder.lineClosingBracketDepthChangedHandlers += ClosingBracketDepthChanged;
            folder.lineRemovalHandlers += LineRemoved;
            folder.lineClosingBracketChangedHandlers += LineClosingBracketChanged;

            // Rebuild sizes foldStates to folder.LinesSpanned before Tick is registered.
            Rebuild();
            AddHandlers();
        }

        /// <summary>
        /// Drops all fold data and pending slides, leaving one unfolded, unpoked state per line.
        /// </summary>
        public void Rebuild()
        {
            foldStates.Clear();
            folds.Clear();
            for (int lineIndex = 0; lineIndex < folder.LinesSpanned; lineIndex++)
                foldStates.Add(new FoldState());
        }

        public void ClearFoldStates()
        {
            int i = 0;
            foreach (FoldState fs in foldStates)
            {
                i++;
            }
        }

        void UpdateZ(int line)
        {
            // foldStates and the folder can differ in length after edits, so lines past the
            // folder's range are skipped.
            if (line < folder.LinesSpanned)
                folder.SetZOverride(line, FoldHiding.OVERRIDE_DEFAULT, new ZOverride(new ZMax()));
        }

        /// <summary>
        /// Does nothing unless the folder reports this line folded, and does nothing if it is
        /// already folded here.
        /// </summary>
        public void LineFolded(int line, bool bubble)
        {
            if (!folder.LineFolded(line))
                return;
            if (foldStates[line].folded)
                return;   // already folded
            foldStates[line].folded = true;
            UpdateZ(line);

            int lineCloseDepth = folder.GetLineClosingDepth(line);
            int bubbleDepth = 0;
            // Find lines that close on the same depth or less
            for (int subLine = line + 1; subLine < folder.LinesSpanned; subLine++)
            {
                if (folder.GetLineClosingDepth(subLine) <= lineCloseDepth)
                    break;    // The top-level bracket has been closed
                foldStates[subLine].pokeCount++;
                if (foldStates[subLine].pokeCount == 1)
                    UpdateZ(subLine, bubble ? bubbleDepth++ : 0);
            }
        }

        /// <summary>
        /// Mirrors LineFolded but does not consult the folder. The walk also stops at the first
        /// line that is not poked.
        /// </summary>
        public void LineUnfolded(int line, bool bubble)
        {
            foldStates[line].folded = false;
            UpdateZ(line);
            int lineCloseDepth = folder.GetLineClosingDepth(line);
            int bubbleDepth = 0;
            for (int subLine = line + 1; subLine < foldStates.Count; subLine++)
            {
                if (foldStates[subLine].pokeCount == 0)
                    break;
                if (subLine >= folder.LinesSpanned || folder.GetLineClosingDepth(subLine) <= lineCloseDepth)
                    break;    // The top-level bracket has been closed
                // Only a count that drops to zero starts a slide, so a line still covered by
                // another fold stays as it is.
                foldStates[subLine].pokeCount--;
                if (foldStates[subLine].pokeCount == 0)
                    UpdateZ(subLine, bubble ? bubbleDepth++ : 0);
            }
        }

        public bool LineFolded(int line)
        {
            if (line >= foldStates.Count) return false;
            return foldStates[line].folded;
        }

        public int FindPreviousOpenLine(int sightedLine)
        {
            int pulledLine = sightedLine;
            for (int a = sightedLine + 1; a < foldStates.Count; ++a)
            {
                if (foldStates[a].pokeCount == 0)
                    break;
                pulledLine = a;
            }
            return pulledLine;
        }

        public bool LineRendered(int line, bool poke)
        {
            if (line >= foldStates.Count) return false;
            bool vis = foldStates[line].pokeCount > 0;
            // With poke set, the result is flipped while the line's slide deadline is still ahead.
            if (poke && foldStates[line].slideDest > DateTime.UtcNow)
                vis = !vis;
            return vis;
        }

        void LineAdded(object sender, Datums.BracketExpander.LineEvent v)
        {
            // Expand line presence data
            int index = v.line;
            // Each insert goes to the same index, so all lineCount new states land before the line
            // that was at v.line.
            for (int i = 0; i < v.lineCount; i++)
            {
                foldStates.Insert(index, new FoldState());
            }
        }

        void ClosingBracketDepthChanged(object sender, Datums.BracketExpander.LineEvent v)
        {
            int line = v.line;

            // For a poked line, finds the nearest folded line above it that is not itself poked
            // and unfolds only that one, without bubbling.
            if (LineRendered(line, false))
            {
                for (int a = line - 1; a >= 0; a--)
                {
                    if (LineFolded(a) && !LineRendered(a, false))
                    {
                        LineUnfolded(a, false);
                        break;
                    }
                }
            }
        }

        void LineRemoved(object sender, Datums.BracketExpander.LineEvent v)
        {
            // Indices shift on removal, so pending slides are dropped without a Z update.
            // RemoveRange throws if the range passes the end of foldStates.
            folds.Clear();
            foldStates.RemoveRange(v.line, v.lineCount);
        }

        void LineClosingBracketChanged(object sender, Datums.BracketExpander.LineEvent v)
        {
            int line = v.line;

            // False for the last line as well.
            bool nextLineRenderedAndNotTerminatingMultilineComment = line < foldStates.Count - 1 && foldStates[line + 1].pokeCount > 0;

            // A folded line is unfolded if the folder no longer reports it folded, or if the line
            // after it is not poked.
            if (foldStates[line].folded)
            {
                if (!folder.LineFolded(line) || !nextLineRenderedAndNotTerminatingMultilineComment)
                    LineUnfolded(line, false);
            }
        }

        /// <summary>
        /// True if any line in firstLineIndex..lastLineIndex lies inside the block that follows
        /// topLineIndex, before closing depth returns to the top line's depth.
        /// </summary>
        internal bool LinesEnclosedBy(int topLineIndex, int firstLineIndex, int lastLineIndex)
        {
            int depth = folder.GetLineClosingDepth(topLineIndex);
            for (int a = topLineIndex + 1; a < folder.LinesSpanned; a++)
            {
                if (folder.GetLineClosingDepth(a) <= depth)
                    break;
                if (a >= firstLineIndex && a <= lastLineIndex)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Indexed by line number.
        /// </summary>
        private List<FoldState> foldStates = new List<FoldState>();
        private HashSet<int> folds = new HashSet<int>();    // Currently sliding

        /// <summary>
        /// slideDest holds the time a line's slide ends, and DateTime.MinValue once UpdateZ ends it
        /// at once.
        /// </summary>
        private class FoldState
        {
            public bool folded;
            public int pokeCount;
            public DateTime slideDest;
        };
    }
}
