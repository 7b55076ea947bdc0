/*
 * Keeps two linked lists of undo steps, newest at the end, and replays them against an UndoTarget.
 * Edits and group markers enter through Record, BeginGroup and EndGroup. Undo pops steps from the
 * undo list, has the target apply each one in Undoing mode and records the matching markers on the
 * redo list; Redo does the mirror image. A GroupBegin/GroupEnd pair brackets steps so that one
 * Undo or Redo call replays the whole bracket. Reference methods scan or rewrite node ids in both
 * lists and can drop history up to a step that mentions given nodes, while VerifyBalance checks
 * marker pairing around every replay.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio;
using WelreLioSys = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;

namespace CalsaVia
{
    public class UndoManager
    {
        /// <summary>
        /// Receives every Apply call, and the OnGroupCompleted notification when the outermost
        /// BeginGroup/EndGroup pair closes.
        /// </summary>
        private UndoTarget _target;

        /// <summary>
        /// Count of BeginGroup calls minus EndGroup calls. It is kept apart from the markers in the
        /// lists, since Record may drop an empty group's markers and Undo moves markers between
        /// lists.
        /// </summary>
        private int _groupDepth;

        /// <summary>
        /// Used only by VerifyBalance, which logs the unbalanced trace before throwing.
        /// </summary>
        private static readonly WelreLioSys.ILogger Logger = WelreLioSys._x____xxxx_xxxx__x___.GetLogger(Unscramble("iLJV\u0010\u0008#7?\rF:\u0018\u0019ëÆó÷ÁÀËÇ", "Àt\u0083iâ]}o\u000Cx"));

        /// <summary>
        /// Steps in recording order, so Last is the next step to undo; a group appears as
        /// GroupBegin, its steps, then GroupEnd.
        /// </summary>
        private LinkedList<UndoStep> _undoSteps = new LinkedList<UndoStep>();

        /// <summary>
        /// Filled while undoing, so Last is the next step to redo. A Normal-mode Record empties it.
        /// </summary>
        private LinkedList<UndoStep> _redoSteps = new LinkedList<UndoStep>();

        public UndoManager(UndoTarget target)
        {
            _target = target;
        }

        /// <summary>
        /// True whenever the list is non-empty, even if it holds only markers.
        /// </summary>
        public bool CanUndo => _undoSteps.Last != null;

        public bool CanRedo => _redoSteps.Last != null;

        public void Clear()
        {
            _undoSteps.Clear();
            _redoSteps.Clear();
        }

        public void ClearRedo()
        {
            _redoSteps.Clear();
        }

        /// <summary>
        /// Pops steps from the end until the group depth is back at zero, so a lone step takes one
        /// pass and a group is undone down to its GroupBegin. Example: [GB A, V1, V2, GE A] pops GE
        /// (depth -1), then V2, then V1, then GB (depth 0) and stops. Each popped marker is
        /// recorded on the redo list as the opposite kind, so the redo list again reads GB A ... GE
        /// A from oldest to newest.
        /// </summary>
        public void Undo(UndoContext context, Action<UndoContext> onStepApplied)
        {
            if (!CanUndo)
            {
                throw new Exception(Unscramble("üÖ´¯§»»Ã\u009E\u009EØuijz", ""));
            }

            // With expected depth 0, any unclosed GroupBegin in the undo list makes this throw
            // before anything is popped.
            VerifyBalance(true, true, 0);
            int depth = 0;
            do
            {
                UndoStep step = _undoSteps.Last.Value;
                _undoSteps.RemoveLast();
                if (step.Kind == UndoStepKind.GroupBegin)
                {
                    depth++;
                    // The new marker carries the caller's context, not the popped step's; the
                    // callback still receives the step's own context.
                    Record(UndoStep.CreateGroupEnd(context, step.GroupName), UndoMode.Undoing);
                    onStepApplied(step.Context);
                    continue;
                }

                if (step.Kind == UndoStepKind.GroupEnd)
                {
                    depth--;
                    Record(UndoStep.CreateGroupBegin(context, step.GroupName), UndoMode.Undoing);
                    onStepApplied(step.Context);
                    continue;
                }

                // For a structure change the callback runs before the target applies it; for a
                // value change, below, it runs after.
                if (step.Kind == UndoStepKind.StructureChange)
                {
                    onStepApplied(step.Context);
                    Apply(step, UndoMode.Undoing, context);
                    continue;
                }

                Apply(step, UndoMode.Undoing, context);
                onStepApplied(step.Context);
            }
            while (depth != 0);
            VerifyBalance(true, true, 0);
        }

        /// <summary>
        /// Same walk as Undo, but over the redo list. Markers go into the undo list in Redoing
        /// mode, which, unlike Normal mode, keeps the remaining redo steps. The first step popped
        /// from a group is the GroupEnd that Undo recorded last, which sets depth to -1.
        /// </summary>
        public void Redo(UndoContext context, Action<UndoContext> onStepApplied)
        {
            if (!CanRedo)
            {
                throw new Exception(Unscramble("\u0006 \"5\r\u0005\u0015Yôè®çùÇÅ", ""));
            }

            VerifyBalance(true, true, 0);
            int depth = 0;
            do
            {
                UndoStep step = _redoSteps.Last.Value;
                _redoSteps.RemoveLast();
                if (step.Kind == UndoStepKind.GroupBegin)
                {
                    depth++;
                    // This GroupEnd passes Record's name check because the GroupBegin recorded
                    // earlier in this same call already sits in the undo list.
                    Record(UndoStep.CreateGroupEnd(context, step.GroupName), UndoMode.Redoing);
                    onStepApplied(step.Context);
                    continue;
                }

                if (step.Kind == UndoStepKind.GroupEnd)
                {
                    depth--;
                    Record(UndoStep.CreateGroupBegin(context, step.GroupName), UndoMode.Redoing);
                    onStepApplied(step.Context);
                    continue;
                }

                if (step.Kind == UndoStepKind.StructureChange)
                {
                    onStepApplied(step.Context);
                    Apply(step, UndoMode.Redoing, context);
                    continue;
                }

                Apply(step, UndoMode.Redoing, context);
                onStepApplied(step.Context);
            }
            while (depth != 0);
            VerifyBalance(true, true, 0);
        }

        /// <summary>
        /// Walks a list from newest to oldest, adding one for each GroupBegin and subtracting one
        /// for each GroupEnd, so a closed group nets zero and each unclosed GroupBegin adds one.
        /// Example: [GB A, V, GE A, GB B, V] gives GB B 1, GE A 0, GB A 1, so depth 1. The undo
        /// list must net expectedUndoDepth and the redo list zero; otherwise the trace is logged
        /// and an exception is thrown.
        /// </summary>
        internal void VerifyBalance(bool checkUndo, bool checkRedo, int expectedUndoDepth = 0)
        {
            int depth = 0;
            // Shared by both checks, so a redo failure reports the undo list's trace first.
            StringBuilder trace = new StringBuilder();

            if (checkUndo)
            {
                LinkedListNode<UndoStep> node = _undoSteps.Last;
                while (node != null)
                {
                    if (node.Value.Kind == UndoStepKind.GroupBegin)
                    {
                        depth++;

                        // Each marker is prefixed with '>' or '<' repeated by the absolute depth
                        // after it, which indents nested names in the message.
                        trace.Append(new string('>', Math.Abs(depth)));
                        trace.Append(node.Value.GroupName + Unscramble("1", ""));
                    }
                    else if (node.Value.Kind == UndoStepKind.GroupEnd)
                    {
                        depth--;
                        trace.Append(new string('<', Math.Abs(depth)));
                        trace.Append(node.Value.GroupName + Unscramble("\u0006", "åÕ¥ª\u0089À~Ä7Áê"));
                    }

                    node = node.Previous;
                }

                if (depth != expectedUndoDepth)
                {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLioSys._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble(":\u0018\u0019ë«þðÓÓ\u008EÒÎ¬¿¡ø»\u0083\u009D\u0080\u0093#cb8hTBZ\\li7%1\u0010\u001C7\u001Fñüç¬½", "") + $"{depth}" + Unscramble("", "Æ¥pD\u0013>c") + $"{expectedUndoDepth}" + Unscramble("´\u0081ïÝÙÈ´\u0082¶ªÚí", "3¨\u0082<MeW6â)}þä!Ñ") + $"{trace}", Array.Empty<object>()), 144);

                    throw new Exception(Unscramble("&\u0014åç¯úô×ß\u0092Þ²¨»¥ü\u0087\u008F\u0081\u008Ch'gf<TX^VXhm3)\r\u001C\03\u001Bõøû\u00A0\u0081", "\u0015|L\u0095´]KHÒ§+þx") + $"{depth}" + Unscramble("¥¡³ÿÙØÊÕÉ¡¯ò", "ÔªEÀá") + $"{expectedUndoDepth}" + Unscramble("", "©M@'ÖÓÝ>ñ") + $"{trace}");
                }
            }

            if (checkRedo)
            {
                // Reset so that the redo count does not include the undo list's result.
                depth = 0;
                LinkedListNode<UndoStep> redoNode = _redoSteps.Last;
                while (redoNode != null)
                {
                    if (redoNode.Value.Kind == UndoStepKind.GroupBegin)
                    {
                        depth++;

                        trace.Append(new string('>', Math.Abs(depth)));
                        trace.Append(redoNode.Value.GroupName + Unscramble("\u0018", ""));
                    }
                    else if (redoNode.Value.Kind == UndoStepKind.GroupEnd)
                    {
                        depth--;

                        trace.Append(new string('<', Math.Abs(depth)));
                        trace.Append(redoNode.Value.GroupName + Unscramble("\u0007", ":ªq¶]}Ò\u0084eâ/ì"));
                    }

                    redoNode = redoNode.Previous;
                }

                if (depth != 0)
                {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLioSys._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("", "") + $"{depth}" + Unscramble("", "") + $"{0}" + Unscramble("®§ÉçóÖÚøÜÌüÇ", "7³\u001Dxµ!Ü") + $"{trace}", Array.Empty<object>()), 168);

                    throw new Exception(Unscramble("", "ý¶Sp~Ù0ÕûÏ") + $"{depth}" + Unscramble("Û.*t`oCN@^&i", "ÍH£B\u008C\u008E") + $"{0}" + Unscramble("", "éè¶,½\u0004\t\u000F\u001Bô\u0086£F%Å\r") + $"{trace}");
                }
            }
        }

        /// <summary>
        /// Sends a ValueChange or StructureChange to the target in the given mode. Group markers
        /// and every other kind reach the throw, so Undo and Redo handle markers before calling
        /// this. A structure change returns the step's own TargetId; a value change returns the id
        /// the target reports.
        /// </summary>
        private NodeId Apply(UndoStep step, UndoMode mode, UndoContext context)
        {
            if (step.Kind == UndoStepKind.ValueChange)
            {
                return _target.ApplyValueChange(step.TargetId, step.Value, mode, context, out _, out _, false, false);
            }
            else if (step.Kind == UndoStepKind.StructureChange)
            {
                _target.ApplyStructureChange(step.TargetId, step.Payload, mode, context, out _);
                return step.TargetId;
            }

            throw new Exception(Unscramble("", "") + $"{step.Kind}");
        }

        /// <summary>
        /// Never wraps. The mode picks the list: Normal, Restore and Redoing append to the undo
        /// list, Undoing appends to the redo list, and None records nothing.
        /// </summary>
        public void Record(UndoStep step, UndoMode mode)
        {
            Record(step, mode, false);
        }

        /// <summary>
        /// wrapPrevious is accepted only for a GroupBegin in Normal mode. Outside Undoing mode, a
        /// GroupEnd needs some GroupBegin with the same name anywhere in the undo list or it
        /// throws; the match is by name only, not by nesting.
        /// </summary>
        private void Record(UndoStep step, UndoMode mode, bool wrapPrevious)
        {
            if (wrapPrevious)
            {
                if (step.Kind != UndoStepKind.GroupBegin || mode != UndoMode.Normal)
                {
                    throw new InvalidOperationException(Unscramble("¬\u0097\u0093\"x3wDZHS\u001D*$<t\u0007\u0015\u0001\0\u000C£ýøì÷\u0086ÝÆÞ´\u00A0¿¢\u00ADÅ\u008D\u0090\u008Ekf~", "k¦`}&Ñá\u0086ó\"s"));
                }
            }
            else if (step.Kind == UndoStepKind.GroupEnd && mode != UndoMode.Undoing)
            {
                if (_undoSteps.Count((UndoStep candidate) => candidate.Kind == UndoStepKind.GroupBegin && candidate.GroupName == step.GroupName) == 0)
                {
                    throw new Exception(Unscramble("", "¥\rÑJÜÜ") + $"{step.GroupName}");
                }
            }

            switch (mode)
            {
                case UndoMode.Normal:
                case UndoMode.Restore:
                case UndoMode.Redoing:
                    {
                        // The start of the newest complete unit: a lone trailing step, or the
                        // GroupBegin of a trailing closed group.
                        LinkedListNode<UndoStep> unitStart = FindLastUnitStart(_undoSteps);
                        if (wrapPrevious && unitStart != null)
                        {
                            // Wrapping inserts the GroupBegin before that unit and gives it the
                            // unit's context, so the unit becomes the first content of the new
                            // group. Example: [V1, V2] with wrap becomes [V1, GB, V2], and a later
                            // EndGroup closes a group holding V2.
                            step.Context = unitStart.Value.Context;
                            _undoSteps.AddBefore(unitStart, step);
                        }
                        else if (step.Kind == UndoStepKind.GroupEnd && _undoSteps.Last.Value.Kind == UndoStepKind.GroupBegin)
                        {
                            // A GroupEnd right after its GroupBegin would make an empty group, so
                            // the begin is removed instead and no markers remain.
                            _undoSteps.RemoveLast();
                        }
                        else
                        {
                            _undoSteps.AddLast(step);
                        }
                        if (mode == UndoMode.Normal)
                        {
                            // A fresh edit invalidates the redo history; Restore and Redoing keep
                            // it.
                            _redoSteps.Clear();
                        }

                        break;
                    }
                case UndoMode.Undoing:
                    _redoSteps.AddLast(step);
                    break;
                case UndoMode.None:
                    break;
                default:
                    throw new Exception(Unscramble("", "\u001CY»%(-U"));
            }
        }

        /// <summary>
        /// Walks backward and returns the first node at which the running depth is zero. Example:
        /// in [V1, GB, V2, GE] the GE makes depth -1, V2 leaves it there, and the GB brings it back
        /// to 0, so the GB is returned. For a list ending in a lone V2, V2 itself is returned, and
        /// an empty list gives null.
        /// </summary>
        private static LinkedListNode<UndoStep> FindLastUnitStart(LinkedList<UndoStep> steps)
        {
            int depth = 0;

            for (LinkedListNode<UndoStep> node = steps.Last; node != null; node = node.Previous)
            {
                if (node.Value.Kind == UndoStepKind.GroupBegin)
                {
                    depth++;
                }
                else if (node.Value.Kind == UndoStepKind.GroupEnd)
                {
                    depth--;
                }

                if (depth == 0)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Records a Normal-mode GroupBegin, optionally wrapping the newest unit, then counts the
        /// group as open.
        /// </summary>
        internal void BeginGroup(UndoContext context, string groupName, bool wrapPrevious = false)
        {
            Record(UndoStep.CreateGroupBegin(context, groupName), UndoMode.Normal, wrapPrevious);
            _groupDepth++;
        }

        /// <summary>
        /// Returns text unchanged when seed has fewer than four characters. Otherwise the key is
        /// the sum of the seed's first four character codes, and each character is XORed with (key
        /// + 7 × index) mod 255. Applying it twice with the same seed therefore gives back the
        /// input.
        /// </summary>
        private static string Unscramble(string text, string seed)
        {
          if (seed.Length < 4) return text;
          char key = (char) ((int) seed[0] + (int) seed[1] + (int) seed[2] + (int) seed[3]);
          char[] charArray = text.ToCharArray();
          for (int index = 0; index < charArray.Length; ++index)
            charArray[index] = (char) ((uint) charArray[index] ^ ((uint) key + (uint) index * 7U) % (uint) byte.MaxValue);
          return new string(charArray);
        }

        /// <summary>
        /// Records the GroupEnd before adjusting the count, so even a surplus call goes through
        /// Record's name check first. The target hears OnGroupCompleted only when the count returns
        /// to zero.
        /// </summary>
        internal void EndGroup(UndoContext context, string groupName)
        {
            Record(UndoStep.CreateGroupEnd(context, groupName), UndoMode.Normal);
            _groupDepth--;

            if (_groupDepth < 0)
            {
                throw new Exception(Unscramble("îÂÉÔÈª¼´øª\u0088\u0089\u009BÛdx~mo\u0006IQK6!~w\r\u0011\u0003\u0003=óçúæôÊÌóÚ´®¡»¯Ã\u0089\u0090\u0094lbj5kJ^YWJ2m9:\u0016\n\u0018\u001E\u0010â¬ÀîÀÚÛñÏ«¾¢°\u008E\u0080¯\u0096\u0088md|j", "f=\u0092jù·h&\u0085"));
            }

            if (_groupDepth == 0)
            {
                _target.OnGroupCompleted();
            }
        }

        /// <summary>
        /// Based on the BeginGroup/EndGroup count, not on the markers in the list.
        /// </summary>
        internal bool IsInGroup => _groupDepth > 0;

        /// <summary>
        /// Walking backward, each GroupEnd lowers depth and each GroupBegin raises it. The first
        /// GroupBegin that lifts depth above zero has no matching end after it, and its name is
        /// returned. Example: [GB A, GB B, V, GE B] gives GE -1, GB B 0, GB A 1, so "A"; the result
        /// is null when every group is closed.
        /// </summary>
        internal string OpenGroupName
        {
            get
            {
                int depth = 0;

                for (LinkedListNode<UndoStep> node = _undoSteps.Last; node != null; node = node.Previous)
                {
                    if (node.Value.Kind == UndoStepKind.GroupEnd)
                    {
                        depth--;
                    }
                    else if (node.Value.Kind == UndoStepKind.GroupBegin)
                    {
                        depth++;

                        if (depth > 0)
                        {
                            return node.Value.GroupName;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// True if any step in either list reports, via References, that it mentions the given pair
        /// of ids.
        /// </summary>
        internal bool ContainsReference(NodeId first, NodeId second)
        {
            foreach (UndoStep step in _undoSteps)
            {
                if (step.References(first, second))
                {
                    return true;
                }
            }

            foreach (UndoStep redoStep in _redoSteps)
            {
                if (redoStep.References(first, second))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Passes id and offset to every step in both lists; each step's UpdateReference decides
        /// how it changes.
        /// </summary>
        internal void UpdateReferences(NodeId id, int offset)
        {
            foreach (UndoStep step in _undoSteps)
            {
                step.UpdateReference(id, offset);
            }

            foreach (UndoStep redoStep in _redoSteps)
            {
                redoStep.UpdateReference(id, offset);
            }
        }

        /// <summary>
        /// Each list is cut on its own, at its own newest matching step.
        /// </summary>
        internal void TruncateAtReference(NodeId first, NodeId second)
        {
            TruncateAtReference(_undoSteps, first, second);
            TruncateAtReference(_redoSteps, first, second);
        }

        /// <summary>
        /// Finds the newest step that references the pair and removes it together with everything
        /// older. If that step lies inside a group, the cut moves to the node where the backward
        /// walk first left depth zero, normally the group's GroupEnd, so the whole group goes.
        /// Example: [V1, GB, V2, GE, V3] with V2 matching sets groupStart at GE, cuts there, and
        /// leaves [V3].
        /// </summary>
        private void TruncateAtReference(LinkedList<UndoStep> steps, NodeId first, NodeId second)
        {
            int depth = 0;
            LinkedListNode<UndoStep> groupStart = null;
            LinkedListNode<UndoStep> cutNode = null;

            for (LinkedListNode<UndoStep> node = steps.Last; node != null; node = node.Previous)
            {
                UndoStep step = node.Value;
                // Comparing with the depth before this node finds the node at which the walk
                // enters a group.
                int previousDepth = depth;
                if (step.Kind == UndoStepKind.GroupBegin)
                {
                    depth++;
                }
                else if (step.Kind == UndoStepKind.GroupEnd)
                {
                    depth--;
                }

                if (previousDepth != depth && previousDepth == 0)
                {
                    groupStart = node;
                }

                // Back at the outer level (a closed group's GroupBegin or a lone step), so no
                // enclosing group applies to this node.
                if (depth == 0)
                {
                    groupStart = null;
                }

                if (!step.References(first, second))
                {
                    continue;
                }

                if (groupStart != null)
                {
                    cutNode = groupStart;
                }
                else
                {
                    cutNode = node;
                }

                break;
            }

            if (cutNode != null)
            {
                RemoveThroughNode(steps, cutNode);
            }
        }

        /// <summary>
        /// Removes lastRemoved and every node before it by repeatedly deleting the node just ahead
        /// of next until next becomes First. When lastRemoved is the final node, the whole list is
        /// emptied instead.
        /// </summary>
        private void RemoveThroughNode(LinkedList<UndoStep> steps, LinkedListNode<UndoStep> lastRemoved)
        {
            LinkedListNode<UndoStep> next = lastRemoved.Next;
            if (next != null)
            {
                while (next.Previous != null)
                {
                    steps.Remove(next.Previous);
                }
                return;
            }

            steps.Clear();
        }
    }
}
