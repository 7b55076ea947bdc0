/*
 * Keeps one Arcs entry per line of a DrawingView and schedules eruption effects as subtrees are
 * spotted and unspotted. Handlers for the view's insert, remove, activate and depth-change events
 * keep the list aligned with the lines. SpotArc and UnspotArc walk the lines after a parent while
 * they are deeper, change each line's hotness count and pass lines whose count crosses zero to
 * SpotReadyToEerupt. That method either erupts a line at once or stamps an expiry and adds it to a
 * pending set. A mouse-down erupts pending entries whose expiry has passed, and IsArcVisible
 * reports inverted visibility while an entry still waits.
 */
using System;
using System.Collections.Generic;
using Ixlerio.__xxx__x_x___xxx___x__x_;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public class FeuilleDeRouteUtilisateur
    {
        private DrawingView _drawingView;
        private IIxlerioWrapperView _answerView;
        private const float ARC_HALF_WIDTH = .6f;

        private void RegisterMouseDown()
        {
            _answerView.SetMouseDownCallback(new EventHandler(BfsTopToBottom_MouseDown));
        }

        /// <summary>
        /// Expired indexes are gathered into k first and removed afterwards, because removing from
        /// the HashSet while enumerating it would throw.
        /// </summary>
        private void BfsTopToBottom_MouseDown(object from, EventArgs nothing)
        {
            if (pendingArcsPrediction.Count == 0)
            {
                return;
            }
            // Delete the elements that you have already met :
            List<int> k = new List<int>();
            foreach (int arcIndex in pendingArcsPrediction)
            {
                if (allFramesArcs[arcIndex].expireDateTime < DateTime.UtcNow)
                {
                    k.Add(arcIndex);
                    EruptAnimation(arcIndex);
                }
            }
            foreach (int arcIndex in k)
            {
                pendingArcsPrediction.Remove(arcIndex);
            }
        }

        /// <summary>
        /// A zero delay erupts at once, clears any pending entry and resets its expiry to default
        /// so IsArcVisible stops inverting it. Any other delay becomes 33 ms per step: delay 5
        /// gives 4 steps, so 132 ms, and the mouse-down handler erupts it after that.
        /// </summary>
        private void SpotReadyToEerupt(int arcIndex, int arcstart_delay)
        {
            if (arcstart_delay == 0)
            {
                EruptAnimation(arcIndex);
                if (pendingArcsPrediction.Contains(arcIndex))
                {
                    pendingArcsPrediction.Remove(arcIndex);
                    allFramesArcs[arcIndex].expireDateTime = default(DateTime);
                }
                return;
            }
            int steps = GetDelayFactor(arcstart_delay);

            allFramesArcs[arcIndex].expireDateTime = DateTime.UtcNow + TimeSpan.FromMilliseconds(33 * steps);
            if (!pendingArcsPrediction.Contains(arcIndex))
            {
                pendingArcsPrediction.Add(arcIndex);
            }
        }

        /// <summary>
        /// Maps an int delay to a step count on doubling thresholds. For example, 1 gives 1, 2
        /// gives 2, 3 gives 3, 10 gives 5, and anything from 154 up gives 9.
        /// </summary>
        private int GetDelayFactor(int delay)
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

        ~FeuilleDeRouteUtilisateur()
        {
            _answerView.RemoveMouseDownCallback(new EventHandler(BfsTopToBottom_MouseDown));
        }

        // will contain the collection of all arcs among all "frames". i indicates the "frame"
        private List<Arcs> allFramesArcs = new List<Arcs>();
        // List of "arcs" being predicted
        private HashSet<int> pendingArcsPrediction = new HashSet<int>();

        /// <summary>
        /// The list must be sized to LineCount by BfsTopToBottom before any handler or walk indexes
        /// into it.
        /// </summary>
        public FeuilleDeRouteUtilisateur(DrawingView drawingView, IIxlerioWrapperView answerView)
        {
            _drawingView = drawingView;
            _answerView = answerView;
            _drawingView.LinesInserted += new EventHandler<OperationEventArgs>(OnLinesInserted);
            _drawingView.LineActivated += new EventHandler<OperationEventArgs>(OnLineActivated);
            _drawingView.LinesRemoved += new EventHandler<OperationEventArgs>(OnLinesRemoved);
            _drawingView.LineDepthChanged += new EventHandler<OperationEventArgs>(OnLineDepthChanged);
            BfsTopToBottom();
            RegisterMouseDown();
        }

        /// <summary>
        /// Discards all state and adds one fresh entry per current line, with zero hotness, not
        /// spoted and a default expiry.
        /// </summary>
        public void BfsTopToBottom()
        {
            allFramesArcs.Clear();
            pendingArcsPrediction.Clear();
            for (int i = 0; i < _drawingView.LineCount; ++i)
            {
                allFramesArcs.Add(new Arcs());
            }
        }

        public void DebugFrames()
        {
            // The counter is the frame's position in the list, printed after a decoded label for
            // each frame with nonzero hotness.
            int currentDepth = 0;
            foreach (Arcs frame in allFramesArcs)
            {
                if (frame.hotness > 0)
                {
                    Console.WriteLine(Unscramble("ÖÌÈ×ß¯òï", "éªð\u0019ê§N§") + string.Format("{0}", currentDepth));
                }
                ++currentDepth;
            }
        }

        private void EruptAnimation(int leftArcIndex)
        {
            // Indexes at or past the view's LineCount are ignored.
            if (leftArcIndex < _drawingView.LineCount)
            {
                // Create focused eruption
                _drawingView.CreateEruption(leftArcIndex, Theme.EruptionColor, new EruptionEffect(new EruptiveAnimation()));
            }
        }

        /// <summary>
        /// Works only on lines with children. The spoted flag makes a second call a no-op, so a
        /// subtree is never counted twice for one parent. Each deeper line after arcIndex gains one
        /// hotness. Lines going from 0 to 1 are scheduled with delays 0, 1, 2… when addArc is set:
        /// children reaching 1 at indexes 5, 6 and 7 erupt at once, after 33 ms and after 66 ms.
        /// Otherwise they all erupt at once.
        /// </summary>
        public void SpotArc(int arcIndex, bool addArc)
        {
            if (_drawingView.HasChildren(arcIndex))
            {
                if (allFramesArcs[arcIndex].spoted)
                {
                    return;
                }

                allFramesArcs[arcIndex].spoted = true;
                EruptAnimation(arcIndex);
                int depth = _drawingView.GetDepth(arcIndex);
                int xh = 0;
                for (int i = arcIndex + 1; i < _drawingView.LineCount; ++i)
                {
                    if (_drawingView.GetDepth(i) <= depth)
                    {
                        break;
                    }
                    allFramesArcs[i].hotness++;
                    if (allFramesArcs[i].hotness == 1)
                    {
                        int s = addArc ? xh++ : 0;
                        SpotReadyToEerupt(i, s);
                    }
                }
            }
        }

        public void UnspotArc(int arcIndex, bool wasToBeAdded)
        {
            // There is no HasChildren or spoted check here. Counts cannot go below zero because
            // the walk stops at the first zero count.
            allFramesArcs[arcIndex].spoted = false;
            EruptAnimation(arcIndex);

            int xh = 0;
            int depth = _drawingView.GetDepth(arcIndex);
            // Walks forward through the subtree until a line at or above the parent's depth or a
            // line with a zero count. Each line is decremented, and those reaching zero get a
            // reveal effect.
            for (int i = arcIndex + 1; i < allFramesArcs.Count; ++i)
            {
                if (_drawingView.GetDepth(i) <= depth || allFramesArcs[i].hotness == 0)
                {
                    break;
                }
                allFramesArcs[i].hotness--;
                if (allFramesArcs[i].hotness == 0)
                {
                    // Only lines that actually drop to zero advance xh, so the staggered delays
                    // stay consecutive among them.
                    int s = wasToBeAdded ? xh++ : 0;
                    SpotReadyToEerupt(i, s);
                }
            }
        }

        public bool IsAbstractedAnimation(int arcIndex)
        {
            if (arcIndex >= allFramesArcs.Count)
            {
                return false;
            }
            return allFramesArcs[arcIndex].spoted;
        }

        /// <summary>
        /// Visibility is hotness above zero. While a scheduled eruption is still in the future and
        /// considerAbstivation is set, the result is flipped, so a line that has just become hot
        /// reports false until its expiry passes.
        /// </summary>
        public bool IsArcVisible(int arcIndex, bool considerAbstivation)
        {
            if (arcIndex >= allFramesArcs.Count)
            {
                return false;
            }
            bool status = allFramesArcs[arcIndex].hotness > 0;
            if (considerAbstivation && allFramesArcs[arcIndex].expireDateTime > DateTime.UtcNow)
            {
                status = !status;
            }
            return status;
        }

        private void OnLinesInserted(object sender, OperationEventArgs e)
        {
            // Repeated Insert at the same position puts count blank entries in front of the old
            // line at that index.
            int num = e.operationPointer;

            for (int i = 0; i < e.numberOfParametersAffected; i++)
            {
                allFramesArcs.Insert(num, new Arcs());
            }
        }

        private void OnLineActivated(object sender, OperationEventArgs e)
        {
            // When the activated line is hot, scans upward for the nearest earlier line that is
            // spoted but not itself hot, and unspots only that one.
            int operationPointer = e.operationPointer;
            if (IsArcVisible(operationPointer, false))
            {
                for (int i = operationPointer - 1; i >= 0; --i)
                {
                    if (IsAbstractedAnimation(i) && !IsArcVisible(i, false))
                    {
                        UnspotArc(i, false);
                        return;
                    }
                }
            }
        }

        private void OnLinesRemoved(object sender, OperationEventArgs e)
        {
            // Pending indexes are dropped because removing the range shifts every later index
            // down.
            pendingArcsPrediction.Clear();

            allFramesArcs.RemoveRange(e.operationPointer, e.numberOfParametersAffected);
        }

        private void OnLineDepthChanged(object sender, OperationEventArgs e)
        {
            // The bounds check keeps the next-line lookup inside the list when the changed line is
            // last.
            bool spotNextFrame = e.operationPointer < allFramesArcs.Count - 1
                && allFramesArcs[e.operationPointer + 1].hotness > 0;

            if (allFramesArcs[e.operationPointer].spoted)
            {
                // A spoted line is unspotted once it has no children or the line after it no
                // longer carries hotness.
                if (!_drawingView.HasChildren(e.operationPointer) || !spotNextFrame)
                {
                    UnspotArc(e.operationPointer, false);
                }
            }
        }

        internal bool HasPredictions(int x, int start, int end)
        {
            int depth = _drawingView.GetDepth(x);
            for (int i = x + 1; i < _drawingView.LineCount; ++i)
            {
                if (_drawingView.GetDepth(i) <= depth)
                {
                    break;
                }
                if (i >= start && i <= end)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The seed is the sum of the first four key chars, kept to 16 bits by the char cast, so
        /// the key needs at least four chars. Because % binds tighter than ^, each char is XORed
        /// with (seed + 7·i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (seed + i * 7) % 255);
            }
            return new string(c);
        }

        /// <summary>
        /// Per-line state: spoted marks a parent whose subtree was spotted, hotness counts the
        /// spotted parents covering the line, and expireDateTime is when a pending transition
        /// erupts, or default when none is pending.
        /// </summary>
        private class Arcs
        {
            public bool spoted;
            public int hotness;
            public DateTime expireDateTime; // Chaque arc aura le temps de la prédiction. Utilisé pour le supprimer en fonction de sa durée prédite
        }
    }
}
