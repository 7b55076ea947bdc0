/*
 * Keeps two linked lists of entries, undo and redo, each with its most recent entry at Last, and
 * moves work between them. Undoing pops entries from the undo list, applies each regular entry
 * through the owner, and pushes entries onto the redo list; redoing does the reverse. Entries of
 * kind _xx_x_x__xxx_xx_x_xx_xx and __x_x_xx___xxxx_x__xxxx_ are paired markers, and every backward
 * scan counts them as +1 and -1, so that one undo or redo step consumes a whole bracketed group.
 * Markers enter through PushEntry, which can wrap the latest item in an outer group, while
 * _groupDepth tracks open groups and tells the owner when the outermost one closes. Other members
 * query, shift or cut entries in both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public class __x__x__x____x__xx_x_x_
    {
        /// <summary>
        /// Receives the regular entries replayed by ApplyEntry and is notified when _groupDepth
        /// falls back to zero.
        /// </summary>
        private _x_x___xxx_xx_xxx_xx____ _owner;
        /// <summary>
        /// Changed only by the two group methods below; it does not count markers moved by undo or
        /// redo.
        /// </summary>
        private int _groupDepth;
        private LinkedList<_____x_xx__x___xx_xxxx__> _undoList = new LinkedList<_____x_xx__x___xx_xxxx__>();
        private LinkedList<_____x_xx__x___xx_xxxx__> _redoList = new LinkedList<_____x_xx__x___xx_xxxx__>();

        public __x__x__x____x__xx_x_x_(_x_x___xxx_xx_xxx_xx____ owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// True while the undo list holds at least one entry; the undo method throws when it is
        /// false.
        /// </summary>
        public bool _x__x___xx_xxxx_xx__x_ { get { return _undoList.Last != null; } }

        /// <summary>
        /// XORs each char with (seed + i * 7) % 255, where seed is the sum of the key's first four
        /// chars cast to char. For example, with seed 10, position 0 uses 10 and position 1 uses
        /// 17. Running it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var chars = text.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        public bool _x_xxx_xxxxx__xxxx___xxx { get { return _redoList.Last != null; } }

        public void ___xx_xx___xxxxxx_xx_()
        {
            // Drops all history in both directions; _groupDepth is left as it is.
            _undoList.Clear();
            _redoList.Clear();
        }

        public void __x_xx_xxxx__xxxx_x__x__()
        {
            // Only the redo side is dropped, so undo history survives.
            _redoList.Clear();
        }

        public void _xxx_x_x_x_xx___xxxx_x_(_x_x___x_x____x_xxxxx_x context, Action<_x_x___x_x____x_xxxxx_x> onEntry)
        {
            if (!_x__x___xx_xxxx_xx__x_) throw new Exception(Decode("", ""));
            // Both lists must be balanced (depth 0) before any entry is moved, so no group may be
            // open while undoing.
            _x_xxxxx____x___x__x__(true, true);
            // A regular entry leaves depth at 0, so the loop runs once. A trailing
            // __x_x_xx___xxxx_x__xxxx_ marker drives it to -1, and popping continues until its
            // matching _xx_x_x__xxx_xx_x_xx_xx marker returns it to 0.
            var depth = 0;
            do
            {
                var entry = _undoList.Last.Value;
                _undoList.RemoveLast();
                if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                {
                    depth++;
                    // The marker pushed to redo is built by the other factory. It is pushed with
                    // the redo kind, so PushEntry appends it to the redo list.
                    _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__._x__x_x_x_x____xxx_xxx_x(context, entry._xxxx_x_xxxx_xxxxx____xx), _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
                else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_)
                {
                    depth--;
                    _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__._____xx____x____xxxx_x(context, entry._xxxx_x_xxxx_xxxxx____xx), _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
                else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.___xx_x_xx_______x_xxxxx)
                {
                    // For this kind the callback runs before the entry is applied; for all other
                    // regular kinds it runs after.
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                    ApplyEntry(entry, _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_, context);
                }
                else
                {
                    // Any kind other than the two ApplyEntry handles makes it throw in the middle
                    // of the loop, after earlier entries have already moved.
                    ApplyEntry(entry, _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_, context);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
            }
            while (depth != 0);
            // Re-checks balance after the move, so a half-moved group shows up as an exception
            // here.
            _x_xxxxx____x___x__x__(true, true);
        }

        public void ___xxx__xxx_x_x__xx__xxx(_x_x___x_x____x_xxxxx_x context, Action<_x_x___x_x____x_xxxxx_x> onEntry)
        {
            if (!_x_xxx_xxxxx__xxxx___xxx) throw new Exception(Decode("", "'$Ñz)Ã¹\u00A0ûä°"));
            // Mirrors the undo method but reads from the redo list and pushes back with kind
            // _xxxx__xxxx__xxx___x__. That kind appends to the undo list without clearing redo.
            _x_xxxxx____x___x__x__(true, true);
            var depth = 0;
            do
            {
                var entry = _redoList.Last.Value;
                _redoList.RemoveLast();
                if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                {
                    depth++;
                    _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__._x__x_x_x_x____xxx_xxx_x(context, entry._xxxx_x_xxxx_xxxxx____xx), _x____xxxxxxxxxxx__x_x_x._xxxx__xxxx__xxx___x__);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
                else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_)
                {
                    depth--;
                    _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__._____xx____x____xxxx_x(context, entry._xxxx_x_xxxx_xxxxx____xx), _x____xxxxxxxxxxx__x_x_x._xxxx__xxxx__xxx___x__);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
                else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.___xx_x_xx_______x_xxxxx)
                {
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                    ApplyEntry(entry, _x____xxxxxxxxxxx__x_x_x._xxxx__xxxx__xxx___x__, context);
                }
                else
                {
                    ApplyEntry(entry, _x____xxxxxxxxxxx__x_x_x._xxxx__xxxx__xxx___x__, context);
                    onEntry(entry.____xx_x_x__xxxxxxx_xxx);
                }
            }
            while (depth != 0);
            _x_xxxxx____x___x__x__(true, true);
        }

        /// <summary>
        /// Walks each list from newest to oldest, adding 1 per _xx_x_x__xxx_xx_x_xx_xx marker and
        /// subtracting 1 per __x_x_xx___xxxx_x__xxxx_ marker. It logs and throws when the undo
        /// total differs from expectedDepth or the redo total differs from 0.
        /// </summary>
        internal void _x_xxxxx____x___x__x__(bool checkUndo, bool checkRedo, int expectedDepth = 0)
        {
            var depth = 0;
            var node = _undoList.Last;
            // Shared by both checks and never reset, so a redo failure message also carries the
            // undo trace.
            var trace = new StringBuilder();
            if (checkUndo)
            {
                node = _undoList.Last;
                while (node != null)
                {
                    if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                    {
                        depth += 1;
                        // Prefixes each marker with |depth| arrow chars. For undo [A"a", x, B"a"],
                        // B gives depth -1 and appends "<" plus the name, then A gives 0 and
                        // appends only the name.
                        trace.Append('>', Math.Abs(depth));
                        trace.Append(node.Value._xxxx_x_xxxx_xxxxx____xx + Decode("³", "\u0095>Â#\u000By\u0018\""));
                    }
                    else if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_)
                    {
                        depth -= 1;
                        trace.Append('<', Math.Abs(depth));
                        trace.Append(node.Value._xxxx_x_xxxx_xxxxx____xx + Decode("Y", ""));
                    }
                    node = node.Previous;
                }
                if (depth != expectedDepth)
                {
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("y]^.h#?.\u0010K\u0015\u000BïòþµøÆÚÅÐ\u009F¯¾ô¬\u0090\u0086\u009E\u0090Ð&jftWYtRN1$iz", "\u0090¾8¤\u0091ùß") + string.Format("{0}", depth) + Decode("", "") + string.Format("{0}", expectedDepth) + Decode("KL4\u0008îýÿßù×\u0091¸", "") + string.Format("{0}", trace), Array.Empty<object>()), 154);
                    throw new Exception(Decode("ÎÌÍß\u0097Ò¬¿§ú\u0086\u009A\u0080\u0083\u008D%hvjU@\u000F_Nd< 6\u000E\0@U\u001BñåäèÛÃÝÀÓøé", "ûÅ\u0017ÂPÂ") + string.Format("{0}", depth) + Decode("", "") + string.Format("{0}", expectedDepth) + Decode("", "") + string.Format("{0}", trace));
                }
            }
            if (checkRedo)
            {
                // The redo list always has to balance to zero; expectedDepth applies only to the
                // undo list.
                depth = 0;
                node = _redoList.Last;
                while (node != null)
                {
                    if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                    {
                        depth += 1;
                        trace.Append('>', Math.Abs(depth));
                        trace.Append(node.Value._xxxx_x_xxxx_xxxxx____xx + Decode("¬", ""));
                    }
                    else if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_)
                    {
                        depth -= 1;
                        trace.Append('<', Math.Abs(depth));
                        trace.Append(node.Value._xxxx_x_xxxx_xxxxx____xx + Decode("C", "T¾Hí\u0008\u000B·ýî'1?Ë"));
                    }
                    node = node.Previous;
                }
                if (depth != 0)
                {
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("", "@Ë(¥»§G·\u008F?J") + string.Format("{0}", depth) + Decode("", " \u0085EX\u001DXÎ\u0006ÙÊ×çV") + string.Format("{0}", 0) + Decode("3\u0004l@V57\u00071/Y`", "") + string.Format("{0}", trace), Array.Empty<object>()), 178);
                    throw new Exception(Decode("", "nû\u0008ö&½n\u008Ex") + string.Format("{0}", depth) + Decode("", "\u0098,0ã>d") + string.Format("{0}", 0) + Decode("R£Íã÷êÖäÐÈøÃ", "&¹c9%å\u0080") + string.Format("{0}", trace));
                }
            }
        }

        /// <summary>
        /// Replays a regular entry through the owner using the given kind and returns a value: the
        /// owner's result for _x__xx_x__xxxx__xxxx___, or the entry's own field for
        /// ___xx_x_xx_______x_xxxxx. Both out flags are discarded, and marker kinds are never
        /// passed here.
        /// </summary>
        private _x__xxx_xxx_xx____xx___ ApplyEntry(_____x_xx__x___xx_xxxx__ entry, _x____xxxxxxxxxxx__x_x_x kind, _x_x___x_x____x_xxxxx_x context)
        {
            bool firstFlag, secondFlag;
            if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._x__xx_x__xxxx__xxxx___) return _owner._x_xxxx____x____x_x___(entry.__x_xxx__xx_xx_xx_xx__, entry._x__xxxxxxxx__x_x__x, kind, context, out firstFlag, out secondFlag, false, false);
            if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.___xx_x_xx_______x_xxxxx)
            {
                _owner.__x_x_xxx__x___xxx__xxxx(entry.__x_xxx__xx_xx_xx_xx__, entry._____xxxxx____x_xxxx_x__, kind, context, out secondFlag);
                return entry.__x_xxx__xx_xx_xx_xx__;
            }
            throw new Exception(Decode("\u0088¦¹·±\u008D\u008FÒ\u008Col`6|G_[V.g:,,\u0006J", "") + string.Format("{0}", entry._x_x______x____xxx_xxxxx));
        }

        public void _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__ entry, _x____xxxxxxxxxxx__x_x_x kind)
        {
            // The public route never nests; only the group-opening method can ask for nesting.
            PushEntry(entry, kind, false);
        }

        /// <summary>
        /// Routes an entry by kind. The three undo-side kinds go to the undo list, and only
        /// _x_____x_x_x_____x_xxx (new work) clears redo. _xxxxxx_xx_xxxxxxx____x_ appends to redo,
        /// and ___xx__x__x__x_x__x_x__x discards the entry.
        /// </summary>
        private void PushEntry(_____x_xx__x___xx_xxxx__ entry, _x____xxxxxxxxxxx__x_x_x kind, bool nested)
        {
            // Nesting is allowed only for a _xx_x_x__xxx_xx_x_xx_xx marker pushed as new work.
            if (nested && (entry._x_x______x____xxx_xxxxx != _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx || kind != _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx)) throw new InvalidOperationException(Decode("\u0002)!q)D\u0006\u0017\u000Bçâ®ûóÍ\u0087ÖÊÐ³½ô¬\u008B\u009D\u0098×\u008EthbrM\\C\u0017_&8:5\u000F", "¸w*æ"));
            // Rejects a __x_x_xx___xxxx_x__xxxx_ marker whose name matches no
            // _xx_x_x__xxx_xx_x_xx_xx marker in the undo list. Entries going to redo skip this
            // check.
            if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_ && kind != _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_ && _undoList.Count(item => item._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx && item._xxxx_x_xxxx_xxxxx____xx == entry._xxxx_x_xxxx_xxxxx____xx) == 0) throw new Exception(Decode("Öð\u0086ÀÕÏ¡¡¹¹¹Å¿\u0087\u009Bp}WeqP\\\u0013\\.=!2}\u0013\u0002\u0006\u0011\u00A0îêµ", "ý\u0003OHþN÷òu0f") + entry._xxxx_x_xxxx_xxxxx____xx);
            switch (kind)
            {
                case _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx:
                case _x____xxxxxxxxxxx__x_x_x._x_x__xx_x__x_xx__x_xxx:
                case _x____xxxxxxxxxxx__x_x_x._xxxx__xxxx__xxx___x__:
                    // Finds the latest top-level item in the undo list: a lone entry, or the
                    // oldest node of a completed trailing group.
                    var groupStart = FindGroupStart(_undoList);
                    if (nested && groupStart != null)
                    {
                        // The nested marker is placed before that item and copies its callback
                        // value, so the new group wraps work already recorded.
                        entry.____xx_x_x__xxxxxxx_xxx = groupStart.Value.____xx_x_x__xxxxxxx_xxx;
                        _undoList.AddBefore(groupStart, entry);
                    }
                    else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_ && _undoList.Last.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                        _undoList.RemoveLast();
                    else _undoList.AddLast(entry);
                    if (kind == _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx) _redoList.Clear();
                    return;
                case _x____xxxxxxxxxxx__x_x_x._xxxxxx_xx_xxxxxxx____x_:
                    _redoList.AddLast(entry);
                    return;
                case _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x:
                    return;
                default:
                    throw new Exception(Decode("\u0088¦¹·±\u008D\u008FÒ\u0098b|fys\u0004X]L2$+", "@T\u000E\u001FB"));
            }
        }

        /// <summary>
        /// Returns the first node, scanning backward, at which the running marker count is zero.
        /// For [x, A"g", y, B"g"], B gives -1, y stays -1, and A"g" gives 0, so A"g" is returned.
        /// It returns null if the count never settles back to zero.
        /// </summary>
        private static LinkedListNode<_____x_xx__x___xx_xxxx__> FindGroupStart(LinkedList<_____x_xx__x___xx_xxxx__> list)
        {
            var depth = 0;
            for (var node = list.Last; node != null; node = node.Previous)
            {
                if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx) depth += 1;
                else if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_) depth -= 1;
                if (depth == 0) return node;
            }
            return null;
        }

        internal void _x__x_xxxx_xx_x_x_x_xx_x(_x_x___x_x____x_xxxxx_x context, string groupName, bool nested = false)
        {
            // The push runs before the increment, so a throw in PushEntry leaves _groupDepth
            // unchanged.
            PushEntry(_____x_xx__x___xx_xxxx__._____xx____x____xxxx_x(context, groupName), _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx, nested);
            _groupDepth++;
        }

        internal void __xxxxx_x_x__x____xx___x(_x_x___x_x____x_xxxxx_x context, string groupName)
        {
            _xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__._x__x_x_x_x____xxx_xxx_x(context, groupName), _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx);
            // The counter drops only after the marker is accepted; going below zero throws.
            _groupDepth--;
            if (_groupDepth < 0) throw new Exception(Decode("æÊÑÜ°¢¤¼À\u0092\u0080\u0091\u0093$l`vUW\u000EQY3>9v\u007F5\u0019\u001B\u000BÅûÿâîÌÂÔû¢¼¦¹³\u0097Ë\u0091\u0098mdjr=SBFQ/2:u1\u0002\u001E\u0012\u0010\u0016èê´ÈÖÈÂÃù·£¦ª\u0088\u0086\u0088·\u009Eqe|tR", "²á¤o<é¦\u0001"));
            // Reaching zero tells the owner that the outermost group has just closed.
            if (_groupDepth == 0) _owner.____x_xx_______xxx_x__xx();
        }

        /// <summary>
        /// True while at least one group opened through the group methods is still unclosed.
        /// </summary>
        internal bool _x____x_x_x__xx_xxxxxx { get { return _groupDepth > 0; } }

        /// <summary>
        /// Name of the innermost group still open in the undo list, or null if none. A marker that
        /// pushes the backward count above zero has no matching partner after it. For [A"outer",
        /// A"inner", x, B"inner"], the count goes -1 at B, 0 at A"inner" and 1 at A"outer", so
        /// "outer" is returned.
        /// </summary>
        internal string __x_xxx_x__xx_x_x_xxx
        {
            get
            {
                var depth = 0;
                for (var node = _undoList.Last; node != null; node = node.Previous)
                {
                    if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_) depth -= 1;
                    else if (node.Value._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx)
                    {
                        depth += 1;
                        if (depth > 0) return node.Value._xxxx_x_xxxx_xxxxx____xx;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// True as soon as any entry in either list, undo first, matches the pair by the entry's
        /// own test.
        /// </summary>
        internal bool __x__x_x_xxx_xx___xxx(_x__xxx_xxx_xx____xx___ first, _x__xxx_xxx_xx____xx___ second)
        {
            foreach (var entry in _undoList) if (entry.__x____xxxx___xx_xxxx___(first, second)) return true;
            foreach (var entry in _redoList) if (entry.__x____xxxx___xx_xxxx___(first, second)) return true;
            return false;
        }

        internal void _x_xx____xxxxxxx_xx___x(_x__xxx_xxx_xx____xx___ target, int offset)
        {
            // Each entry in both lists receives the target and offset.
            foreach (var entry in _undoList) entry._xxx__xxxx__x___x___x_xx(target, offset);
            foreach (var entry in _redoList) entry._xxx__xxxx__x___x___x_xx(target, offset);
        }

        internal void _xx_xx____x___xxxx_xxxx(_x__xxx_xxx_xx____xx___ first, _x__xxx_xxx_xx____xx___ second)
        {
            // Both lists are cut independently with the same test.
            Prune(_undoList, first, second);
            Prune(_redoList, first, second);
        }

        /// <summary>
        /// Finds the newest entry matching the pair and removes it with everything older. If that
        /// entry sits inside a top-level group, the cut starts at the group's newest node, so the
        /// whole group goes. For [p, A, q, B, r] with q matching, the cut is made at B, leaving
        /// [r].
        /// </summary>
        private void Prune(LinkedList<_____x_xx__x___xx_xxxx__> list, _x__xxx_xxx_xx____xx___ first, _x__xxx_xxx_xx____xx___ second)
        {
            int depth = 0;
            LinkedListNode<_____x_xx__x___xx_xxxx__> groupNode = null;
            LinkedListNode<_____x_xx__x___xx_xxxx__> cutNode = null;
            for (var node = list.Last; node != null; node = node.Previous)
            {
                var entry = node.Value;
                var previousDepth = depth;
                if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__._xx_x_x__xxx_xx_x_xx_xx) depth += 1;
                else if (entry._x_x______x____xxx_xxxxx == _____x_x_xxxxxx_x__xxx__.__x_x_xx___xxxx_x__xxxx_) depth -= 1;
                // Remembers the first marker met from the outside, which is the newest node of the
                // enclosing top-level group.
                if (previousDepth != depth && previousDepth == 0) groupNode = node;
                // Back at top level, so a later match is cut at its own node.
                if (depth == 0) groupNode = null;
                if (entry.__x____xxxx___xx_xxxx___(first, second)) { if (groupNode != null) { cutNode = groupNode; break; } 
                    cutNode = node;
                    break; 
                }
            }
            if (cutNode != null) RemoveThrough(list, cutNode);
        }

        /// <summary>
        /// Removes the given node and every node before it. When the node is last this empties the
        /// list; otherwise it repeatedly removes whatever precedes the following node.
        /// </summary>
        private void RemoveThrough(LinkedList<_____x_xx__x___xx_xxxx__> list, LinkedListNode<_____x_xx__x___xx_xxxx__> node)
        {
            var next = node.Next;
            if (next == null)
            {
                list.Clear();
                return;
            }
            while (next.Previous != null) list.Remove(next.Previous);
        }

        /// <summary>
        /// Static logger used only by the balance check; its name comes from Decode at type
        /// initialisation.
        /// </summary>
        static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("DsgE\u0005\u007FV$\"\"{\t\r\u000E\u001E5\u001EèìóþÐ", "¢\u0087Ô\u0010'fÝ="));
    }
}
