/*
 * Keeps two linked lists of `__x_x_x_x___x_x_x__` entries, one replayed by
 * `__x_x___x__xxxxx_xx_____` and the other by `_x_xx__x__x__x_xxxxx_x_x`, with the newest entry at
 * the tail of each. Entries of kind `_x_x_x_xx____x__x_x_xxxx` and `__xx__x___xxx__xxx_x_x_` act
 * as paired markers that bracket a group, so a replay keeps popping entries until the markers it
 * has crossed cancel out. `_xx___xxx___x_x__x__xx` sends each recorded entry to one list, or drops
 * it, according to its mode. `_xx_xxxx__x__x_x___xx_x_` checks the marker pairing before and after
 * every replay. The group methods track how many groups are open and call back to the owner when
 * the outermost one closes, while the remaining methods search, shift or trim entries by position
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public class _xxx_x__x_x__x_xxx____x
    {
        /// <summary>
        /// Receives the calls that carry out stored entries in ApplyEntry, and the call made when
        /// the outermost group closes.
        /// </summary>
        private __xxx_x__xx_x__xx_xx__x_ _owner;

        /// <summary>
        /// Number of groups opened by `____xxxxxxxx_xxxxx___xx` and not yet closed by
        /// `___xxxx___xxxxxx__x___xx`; closing past zero throws.
        /// </summary>
        private int _groupDepth;

        /// <summary>
        /// Entries replayed by `__x_x___x__xxxxx_xx_____`; the tail is the newest entry, and every
        /// walk in this class starts there and moves toward the head.
        /// </summary>
        private LinkedList<__x_x_x_x___x_x_x__> _undoEntries = new LinkedList<__x_x_x_x___x_x_x__>();

        /// <summary>
        /// Entries replayed by `_x_xx__x__x__x_xxxxx_x_x`, filled while undoing and emptied by
        /// entries recorded in the two modes that clear it.
        /// </summary>
        private LinkedList<__x_x_x_x___x_x_x__> _redoEntries = new LinkedList<__x_x_x_x___x_x_x__>();

        /// <summary>
        /// Stores the owner; both lists start empty and no group is open.
        /// </summary>
        public _xxx_x__x_x__x_xxx____x(__xxx_x__xx_x__xx_xx__x_ owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// True while the undo list holds at least one entry; `__x_x___x__xxxxx_xx_____` throws
        /// when it is false.
        /// </summary>
        public bool ___x_xx_xx__xx_xx_x_x
        {
            get { return _undoEntries.Last != null; }
        }

        /// <summary>
        /// True while the redo list holds at least one entry; `_x_xx__x__x__x_xxxxx_x_x` throws
        /// when it is false.
        /// </summary>
        public bool ___xxxxx__x_x_xxxx_x
        {
            get { return _redoEntries.Last != null; }
        }

        /// <summary>
        /// Drops the history in both lists; `_groupDepth` is left unchanged.
        /// </summary>
        public void _x_x_xxxx___x__xx___x_()
        {
            _undoEntries.Clear();
            _redoEntries.Clear();
        }

        /// <summary>
        /// Drops only the redo list, so redo throws until something is undone again.
        /// </summary>
        public void _xx_xxx_x_x____xx_____()
        {
            _redoEntries.Clear();
        }

        /// <summary>
        /// Replays the newest unit from the undo list: either one plain entry, or a whole group
        /// from its newest marker back to the matching older one. `balance` rises on each
        /// `_x_x_x_xx____x__x_x_xxxx` and falls on each `__xx__x___xxx__xxx_x_x_`, and the loop
        /// stops as soon as it is back at zero. For the tail-to-head order
        /// `__xx__x___xxx__xxx_x_x_`, e2, e1, `_x_x_x_xx____x__x_x_xxxx`, the balance goes -1, -1,
        /// -1, 0, so four entries are popped.
        /// </summary>
        public void __x_x___x__xxxxx_xx_____(_xx___x___xxx_xx_xx_xx_ document, Action<_xx___x___xxx_xx_xx_xx_> apply)
        {
            if (!___x_xx_xx__xx_xx_x_x)
            {
                throw new Exception(Decode(
                    "ÜöÔÏÇÛÛã¾¾øª\u0088\u0089\u009B",
                    "ÛCÄ®VtÆR\u0083"));
            }

            // Validates with an expected balance of zero, so undoing while a group is still open
            // throws instead of splitting that group.
            _xx_xxxx__x__x_x___xx_x_(true, true);

            var balance = 0;

            while (true)
            {
                var entry = _undoEntries.Last.Value;
                _undoEntries.RemoveLast();

                // For the marker kinds, a counterpart marker with the same
                // `_x_x_____xxxxx_xxx___xx` is recorded in the `_x_xx__x__xx___xxx_x__` mode,
                // which appends it to the redo list; plain entries go to ApplyEntry in that same
                // mode.
                switch (entry.__xxx___x__xxxx__xxx__x)
                {
                case __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx:
                    balance++;
                    _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__.___x_xxx_x____xxxxxx___(document, entry._x_x_____xxxxx_xxx___xx), _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;

                case __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_:
                    balance--;
                    _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__.__xx_x_xx___x___x_xxx_x(document, entry._x_x_____xxxxx_xxx___xx), _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;

                // For `_xxx_xx_x___x___x_xx_` entries the `apply` callback runs before ApplyEntry,
                // while the default branch runs it afterwards; both receive the entry's
                // `_x_x__x_xxx____x____x___` value.
                case __x__x_x_x_xxx___xx_xxxx._xxx_xx_x___x___x_xx_:
                    apply(entry._x_x__x_xxx____x____x___);
                    ApplyEntry(entry, _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__, document);
                    break;

                default:
                    ApplyEntry(entry, _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__, document);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;
                }

                // After a plain entry the balance is already zero and the loop ends after one pop;
                // inside a group it keeps popping until the matching marker.
                if (balance != 0)
                {
                    continue;
                }

                break;
            }

            // Re-checks both lists so that an unbalanced result is reported at once.
            _xx_xxxx__x__x_x___xx_x_(true, true);
        }

        /// <summary>
        /// Mirrors `__x_x___x__xxxxx_xx_____` but works from the redo list. It records counterpart
        /// markers and plain entries in the `_xx_x__xxxxxxx_x_xxxx` mode, which appends them to the
        /// undo list without clearing the redo list, so the remaining redo entries stay available.
        /// </summary>
        public void _x_xx__x__x__x_xxxxx_x_x(_xx___x___xxx_xx_xx_xx_ document, Action<_xx___x___xxx_xx_xx_xx_> apply)
        {
            if (!___xxxxx__x_x_xxxx_x)
            {
                throw new Exception(Decode(
                    "\t!!4\n\u0004\u0016X\u000Bé\u00ADæþÆÆ",
                    ""));
            }

            _xx_xxxx__x__x_x___xx_x_(true, true);

            var balance = 0;

            while (true)
            {
                var entry = _redoEntries.Last.Value;
                _redoEntries.RemoveLast();

                switch (entry.__xxx___x__xxxx__xxx__x)
                {
                case __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx:
                    balance++;
                    _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__.___x_xxx_x____xxxxxx___(document, entry._x_x_____xxxxx_xxx___xx), _x_xx__xxxx_x__xx____xxx._xx_x__xxxxxxx_x_xxxx);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;

                case __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_:
                    balance--;
                    _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__.__xx_x_xx___x___x_xxx_x(document, entry._x_x_____xxxxx_xxx___xx), _x_xx__xxxx_x__xx____xxx._xx_x__xxxxxxx_x_xxxx);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;

                case __x__x_x_x_xxx___xx_xxxx._xxx_xx_x___x___x_xx_:
                    apply(entry._x_x__x_xxx____x____x___);
                    ApplyEntry(entry, _x_xx__xxxx_x__xx____xxx._xx_x__xxxxxxx_x_xxxx, document);
                    break;

                default:
                    ApplyEntry(entry, _x_xx__xxxx_x__xx____xxx._xx_x__xxxxxxx_x_xxxx, document);
                    apply(entry._x_x__x_xxx____x____x___);
                    break;
                }

                if (balance != 0)
                {
                    continue;
                }

                break;
            }

            _xx_xxxx__x__x_x___xx_x_(true, true);
        }

        /// <summary>
        /// Walks each selected list from its tail, counting +1 per `_x_x_x_xx____x__x_x_xxxx` and
        /// -1 per `__xx__x___xxx__xxx_x_x_`. It logs and then throws when the undo total differs
        /// from `expectedBalance`, or when the redo total is not zero. A nonzero `expectedBalance`
        /// lets a caller validate while groups are open, since each unclosed
        /// `_x_x_x_xx____x__x_x_xxxx` adds one. The trace records each marker's name after a run of
        /// '&gt;' or '&lt;' whose length is the absolute running balance.
        /// </summary>
        internal void _xx_xxxx__x__x_x___xx_x_(bool checkUndo, bool checkRedo, int expectedBalance = 0)
        {
            var balance = 0;
            LinkedListNode<__x_x_x_x___x_x_x__> node;
            // One builder serves both walks, so the redo message also carries the text gathered
            // during the undo walk.
            var trace = new System.Text.StringBuilder();

            if (checkUndo)
            {
                node = _undoEntries.Last;
                for (; node != null; node = node.Previous)
                {
                    if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
                    {
                        balance++;
                        trace.Append(new string('>', Math.Abs(balance)));
                        trace.Append(node.Value._x_x_____xxxxx_xxx___xx + Decode("\u008C", "ÏoMù"));
                    }
                    else if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_)
                    {
                        balance--;
                        trace.Append(new string('<', Math.Abs(balance)));
                        trace.Append(node.Value._x_x_____xxxxx_xxx___xx + Decode("\u001A", "Âï®®9\u0019B\u0002ù¯%"));
                    }
                }

                // The mismatch is logged with the number 144 and then thrown with the same
                // balance, expected value and trace.
                if (balance != expectedBalance)
                {
                    Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                        Decode(
                            "kI:6\u0018\u0019 (H%\u00197\"E#$T&0\r\t\u001D\u0016?$",
                            "!(*\"\u0016\u0010")
                        + $"{balance}"
                        + Decode(
                            "+<+$\u00145#;:4$=<R\u001F\u001C?!V-\"\u000B\u0000\u0018)&!(*c",
                            "\u009B¬DÎÖö\u000B\u00AD\n\u0082ÞÙ")
                        + $"{expectedBalance}"
                        + Decode(
                            "¼¹çÕÁÀÌ\u008A®¢âÕ",
                            "§\u001F±\u001AÙ3")
                        + $"{trace}",
                        Array.Empty<object>()),
                        144);

                    throw new Exception(
                        Decode(
                            "Ôæëù½ÈÂÁÍà\u00A0¼º©\u0093Ê\u0095\u009Dpsf5uP\nFJP(*z{\u0005\u001B\u001F\u0002\u000EÁéãîÉ\u0092\u008F",
                            "´¥`ÆTDH2Éã")
                        + $"{balance}"
                        + Decode(
                            "9-#\u00135\u0019?\u0000'\u00018\u001E8-,$.DZM\\\u0015S^cbojjf\\`pdsc'-/ *.",
                            "ufFFI\\")
                        + $"{expectedBalance}"
                        + Decode(
                            "!6ZVDGI\t#=oV",
                            "N ÓÌ%kÂ*W")
                        + $"{trace}");
                }
            }

            // The redo walk restarts the count at zero, always expects zero, and logs with 168 on
            // a mismatch.
            if (checkRedo)
            {
                balance = 0;
                node = _redoEntries.Last;
                for (; node != null; node = node.Previous)
                {
                    if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
                    {
                        balance++;
                        trace.Append(new string('>', Math.Abs(balance)));
                        trace.Append(node.Value._x_x_____xxxxx_xxx___xx + Decode("\u008D", "#ü\u008CÚ½ñ\u00918-OÔ"));
                    }
                    else if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_)
                    {
                        balance--;
                        trace.Append(new string('<', Math.Abs(balance)));
                        trace.Append(node.Value._x_x_____xxxxx_xxx___xx + Decode("\u008B", ""));
                    }
                }

                if (balance != 0)
                {
                    Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                        Decode(
                            "vNVV`+'&(C\r\u0003\u0017\nö\u00ADðþÒÝØ\u0097×¶ì¤¨\u008E\u0086\u0088ØÝb~|oQlJFI,qr",
                            "\u0095XSâï¹\u0094j´")
                        + $"{balance}"
                        + Decode(
                            "QU_ãõäþÁÝÕÓ\u009E",
                            "ªÆ\u0098ãßîÿ\u007fÿ")
                        + $"{0}"
                        + Decode(
                            "åØ¡¼¡øý\u009D×æàá3[C@EJ|«¾Õç·\u009Aï¦ê×Ëà¯",
                            "rv\u0081Ý\u0083O[ö!·fdÝ_\u008Fð")
                        + $"{trace}",
                        Array.Empty<object>()),
                        168);

                    throw new Exception(
                        Decode(
                            "è¤¬\u00A0ö±\u008D\u0098\u0086Ùfz`cm\u0004OWI4/n</C\u001D\u0003\u0017\u0011á£´üÐÆÅÇú\u00A0¼§²ÛÈ",
                            "@\u0014òsDX\u0094ÓÅx£¬")
                        + $"{balance}"
                        + Decode(
                            "Ü)+waPBMAY'j",
                            "\u0094ïË\u00A3\u00826GI")
                        + $"{0}"
                        + Decode(
                            "V_ÁÿûîÒàÔÄ\u0084Ï",
                            "ÖÊD\u0092¨\u0017ìRíK\n")
                        + $"{trace}");
                }
            }
        }

        /// <summary>
        /// Carries out a stored entry through the owner in the given mode. `______x__x_x__xxx_x`
        /// entries go to `___x______x__xx___x__x_x`, whose result is returned and whose two out
        /// flags are ignored. `_xxx_xx_x___x___x_xx_` entries go to `_xxxx__xxx__xx_xx__xx_x` and
        /// return the entry's own `__x_______xxxx__xx_x_x__`. Any other kind, including both marker
        /// kinds, throws with the kind in the message, so the replay loops handle markers
        /// themselves.
        /// </summary>
        private __xxx_x___x__xxx__x_x_xx ApplyEntry(__x_x_x_x___x_x_x__ entry, _x_xx__xxxx_x__xx____xxx mode, _xx___x___xxx_xx_xx_xx_ document)
        {
            if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.______x__x_x__xxx_x)
            {
                bool firstFlag;
                bool secondFlag;

                return _owner.___x______x__xx___x__x_x(
                    entry.__x_______xxxx__xx_x_x__,
                    entry.____x__x_____x_x____,
                    mode,
                    document,
                    out firstFlag,
                    out secondFlag,
                    false,
                    false);
            }

            if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._xxx_xx_x___x___x_xx_)
            {
                bool flag;

                _owner._xxxx__xxx__xx_xx__xx_x(
                    entry.__x_______xxxx__xx_x_x__,
                    entry._____x___xxx_x___xx___x,
                    mode,
                    document,
                    out flag);

                return entry.__x_______xxxx__xx_x_x__;
            }

            throw new Exception(Decode(
                "",
                "") +
                $"{entry.__xxx___x__xxxx__xxx__x}");
        }

        /// <summary>
        /// Records an entry in the list its mode selects, always at the tail and never at the start
        /// of a group.
        /// </summary>
        public void _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__ entry, _x_xx__xxxx_x__xx____xxx mode)
        {
            _xx___xxx___x_x__x__xx(entry, mode, false);
        }

        /// <summary>
        /// Routes one entry by its mode. `______xxx____x_xx_____`, `__xx_xxxxx___x____xx_`,
        /// `_x_x___xx__x___x__x__x__` and `_xx_x__xxxxxxx_x_xxxx` write to the undo list.
        /// `_x_xx__x__xx___xxx_x__` appends to the redo list, `___xxxxx_xx_xxx___x_x_` drops the
        /// entry, and any other mode throws.
        /// </summary>
        private void _xx___xxx___x_x__x__xx(__x_x_x_x___x_x_x__ entry, _x_xx__xxxx_x__xx____xxx mode, bool insertAtScopeStart)
        {
            // Insertion at a group start is accepted only for a `_x_x_x_xx____x__x_x_xxxx` entry
            // recorded in the `______xxx____x_xx_____` mode.
            if (insertAtScopeStart)
            {
                if (entry.__xxx___x__xxxx__xxx__x != __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx || mode != _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
                {
                    throw new InvalidOperationException(
                        Decode(
                            "Áèþ°ê\u0085ÁÖÈ¦\u00ADï¸²\u008AÆ\u0095\u008Bn}\u007F6jM_Z\u001905+#5\u000C\u001F\u0002X\u001EåùýôÌ",
                            "Ì=\"VS"));
                }
            }

            // A `__xx__x___xxx__xxx_x_x_` entry needs a `_x_x_x_xx____x__x_x_xxxx` entry with the
            // same `_x_x_____xxxxx_xxx___xx` already in the undo list, unless the entry is headed
            // for the redo list. The count scans the whole list on every call.
            if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_
                && mode != _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__
                && _undoEntries.Count(e => e.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx && e._x_x_____xxxxx_xxx___xx == entry._x_x_____xxxxx_xxx___xx) == 0)
            {
                throw new Exception(Decode("", "aaZ¢ÅõyxF=\u0084") + entry._x_x_____xxxxx_xxx___xx);
            }

            if (mode != _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____
                && mode != _x_xx__xxxx_x__xx____xxx.__xx_xxxxx___x____xx_
                && mode != _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__
                && mode != _x_xx__xxxx_x__xx____xxx._xx_x__xxxxxxx_x_xxxx)
            {
                if (mode == _x_xx__xxxx_x__xx____xxx._x_xx__x__xx___xxx_x__)
                {
                    _redoEntries.AddLast(entry);
                }
                else if (mode != _x_xx__xxxx_x__xx____xxx.___xxxxx_xx_xxx___x_x_)
                {
                    throw new Exception(Decode(
                        "åÝÌ\u00A0¤¦²ý\u0085\u0088\u0086\u0090nf/erQYQ\\",
                        "Ìì\u0013ß\u009Bcülì\u0099Z$ü"));
                }

                return;
            }

            // Finds the oldest node of the newest complete unit; an entry inserted at the group
            // start goes in front of it.
            LinkedListNode<__x_x_x_x___x_x_x__> scopeStart = FindScopeStart(_undoEntries);

            // The inserted entry takes over the `_x_x__x_xxx____x____x___` value of the node it is
            // placed before.
            if (insertAtScopeStart && scopeStart != null)
            {
                entry._x_x__x_xxx____x____x___ = scopeStart.Value._x_x__x_xxx____x____x___;
                _undoEntries.AddBefore(scopeStart, entry);
            }
            else if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_
                && _undoEntries.Last.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
            {
                // A `__xx__x___xxx__xxx_x_x_` that directly follows a `_x_x_x_xx____x__x_x_xxxx`
                // removes that entry instead of being stored, so a pair with nothing between them
                // leaves nothing in the list.
                _undoEntries.RemoveLast();
            }
            else
            {
                _undoEntries.AddLast(entry);
            }

            // Only these two modes clear the redo list; the `_xx_x__xxxxxxx_x_xxxx` mode used
            // while redoing keeps it.
            if (mode == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____ || mode == _x_xx__xxxx_x__xx____xxx.__xx_xxxxx___x____xx_)
            {
                _redoEntries.Clear();
            }
        }

        /// <summary>
        /// Walks from the tail, counting +1 per `_x_x_x_xx____x__x_x_xxxx` and -1 per
        /// `__xx__x___xxx__xxx_x_x_`, and returns the first node where the count is zero. A plain
        /// tail entry is returned at once. For the tail order `__xx__x___xxx__xxx_x_x_`, e1,
        /// `_x_x_x_xx____x__x_x_xxxx` the count goes -1, -1, 0, and the third node is returned.
        /// Returns null for an empty list or when the count never gets back to zero.
        /// </summary>
        private static LinkedListNode<__x_x_x_x___x_x_x__> FindScopeStart(LinkedList<__x_x_x_x___x_x_x__> entries)
        {
            var depth = 0;
            for (var node = entries.Last; node != null; node = node.Previous)
            {
                if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
                {
                    depth++;
                }
                else if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_)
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
        /// Records a marker built by `__xx_x_xx___x___x_xxx_x` in the `______xxx____x_xx_____`
        /// mode, which clears the redo list, then raises the depth. With `insertAtScopeStart`, the
        /// marker goes in front of the newest complete unit instead of at the tail.
        /// </summary>
        internal void ____xxxxxxxx_xxxxx___xx(_xx___x___xxx_xx_xx_xx_ document, string name, bool insertAtScopeStart = false)
        {
            _xx___xxx___x_x__x__xx(
                __x_x_x_x___x_x_x__.__xx_x_xx___x___x_xxx_x(
                    document,
                    name),
                _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____,
                insertAtScopeStart);

            _groupDepth++;
        }

        /// <summary>
        /// Records a marker built by `___x_xxx_x____xxxxxx___` and then lowers the depth. The
        /// marker is stored before the depth check, so it stays in the list if that check throws.
        /// When the depth reaches zero, the owner is told through `_x__xxx__xx__xxxx_xxxxx_`.
        /// </summary>
        internal void ___xxxx___xxxxxx__x___xx(_xx___x___xxx_xx_xx_xx_ document, string name)
        {
            _xx___xxx___x_x__x__xx(
                __x_x_x_x___x_x_x__.___x_xxx_x____xxxxxx___(
                    document,
                    name),
                _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____);

            _groupDepth--;

            if (_groupDepth < 0)
            {
                throw new Exception(
                    Decode(
                        "\u0095\u0087\u008E\u0091\u0083\u0097ph4nLM_\u0017Y7#&*A\u000C\n\u0006\tì¥²ÊÔÈÞòÎ¬¿¡±±\u0081¬\u0097\u008Fje\u007Fk?ELXW'-p 7\u0011\u0004\u001C\u000Fõ¨â÷éÇÃÛ×§ç\u009D¡½\u0091\u009E¶\u008Aor~|rDkRLV)#'",
                        "øÉþ\u001A7¤"));
            }

            if (_groupDepth == 0)
            {
                _owner._x__xxx__xx__xxxx_xxxxx_();
            }
        }

        /// <summary>
        /// True while `_groupDepth` is above zero.
        /// </summary>
        internal bool _xxx_x__xx_x__x_xx_____x
        {
            get { return _groupDepth > 0; }
        }

        /// <summary>
        /// Walks from the tail and returns the `_x_x_____xxxxx_xxx___xx` of the first
        /// `_x_x_x_xx____x__x_x_xxxx` at which the count rises above zero, meaning no newer
        /// `__xx__x___xxx__xxx_x_x_` pairs with it. For the tail order `__xx__x___xxx__xxx_x_x_`
        /// "b", e, `_x_x_x_xx____x__x_x_xxxx` "b", `_x_x_x_xx____x__x_x_xxxx` "a", the count goes
        /// -1, -1, 0, 1, so "a" is returned. Returns null when every such entry is paired.
        /// </summary>
        internal string _x__xx__x__x______xx__
        {
            get
            {
                var depth = 0;
                for (var node = _undoEntries.Last; node != null; node = node.Previous)
                {
                    if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_)
                    {
                        depth--;
                    }
                    else if (node.Value.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
                    {
                        depth++;
                        if (depth > 0)
                        {
                            return node.Value._x_x_____xxxxx_xxx___xx;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// True when any entry in either list reports a hit for the range through
        /// `__xx_______x__xx__x___x_`; the undo list is searched first, and the search stops at the
        /// first hit.
        /// </summary>
        internal bool _x_x_xxxxxxx___xx_x_xxxx(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end)
        {
            foreach (var entry in _undoEntries)
            {
                if (entry.__xx_______x__xx__x___x_(start, end))
                {
                    return true;
                }
            }

            foreach (var entry in _redoEntries)
            {
                if (entry.__xx_______x__xx__x___x_(start, end))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Passes the same position and offset to every entry of both lists through
        /// `____xxxx_xxxx__x_xxxx__x`.
        /// </summary>
        internal void _xxxxx_xx__x_x__x____x_x(__xxx_x___x__xxx__x_x_xx position, int offset)
        {
            foreach (var entry in _undoEntries)
            {
                entry.____xxxx_xxxx__x_xxxx__x(position, offset);
            }

            foreach (var entry in _redoEntries)
            {
                entry.____xxxx_xxxx__x_xxxx__x(position, offset);
            }
        }

        /// <summary>
        /// Trims each list independently at its newest entry that reports a hit for the range.
        /// </summary>
        internal void __xxxxx_xxxx_xx_xxx____(__xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end)
        {
            __xxxxx_xxxx_xx_xxx____(_undoEntries, start, end);
            __xxxxx_xxxx_xx_xxx____(_redoEntries, start, end);
        }

        /// <summary>
        /// Walks from the tail, tracking depth as FindScopeStart does, and stops at the first entry
        /// whose `__xx_______x__xx__x___x_` reports a hit. `scopeStart` holds the node where depth
        /// last left zero, which is the newest marker of the top-level group being crossed, and it
        /// is reset once depth returns to zero. A hit inside a group cuts at that marker, so the
        /// whole group goes; otherwise the cut is at the hit itself. For [e0,
        /// `_x_x_x_xx____x__x_x_xxxx`, e1, `__xx__x___xxx__xxx_x_x_`, e2] with a hit on e1, the cut
        /// is the fourth node and only e2 remains.
        /// </summary>
        private void __xxxxx_xxxx_xx_xxx____(LinkedList<__x_x_x_x___x_x_x__> entries, __xxx_x___x__xxx__x_x_xx start, __xxx_x___x__xxx__x_x_xx end)
        {
            var depth = 0;
            LinkedListNode<__x_x_x_x___x_x_x__> scopeStart = null;
            LinkedListNode<__x_x_x_x___x_x_x__> cutNode = null;

            for (var node = entries.Last; node != null; node = node.Previous)
            {
                var entry = node.Value;

                var previousDepth = depth;
                if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx._x_x_x_xx____x__x_x_xxxx)
                {
                    depth++;
                }
                else if (entry.__xxx___x__xxxx__xxx__x == __x__x_x_x_xxx___xx_xxxx.__xx__x___xxx__xxx_x_x_)
                {
                    depth--;
                }

                if (previousDepth != depth && previousDepth == 0)
                {
                    scopeStart = node;
                }

                if (depth == 0)
                {
                    scopeStart = null;
                }

                if (entry.__xx_______x__xx__x___x_(start, end))
                {
                    if (scopeStart != null)
                    {
                        cutNode = scopeStart;
                        break;
                    }

                    cutNode = node;
                    break;
                }
            }

            if (cutNode != null)
            {
                RemoveUpTo(entries, cutNode);
            }
        }

        /// <summary>
        /// Removes `node` and every node before it, keeping only the newer nodes after it; when
        /// `node` is the tail, the list is simply cleared. Each pass removes the current
        /// predecessor of `next`, and the loop ends once `next` has become the head.
        /// </summary>
        private void RemoveUpTo(LinkedList<__x_x_x_x___x_x_x__> entries, LinkedListNode<__x_x_x_x___x_x_x__> node)
        {
            var next = node.Next;

            if (next == null)
            {
                entries.Clear();

                return;
            }

            do
            {
                entries.Remove(next.Previous);
            } while (next.Previous != null);
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// of `value` with (seed + 7 × index) modulo 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = value.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Static logger that `_xx_xxxx__x__x_x___xx_x_` uses to report pairing mismatches before
        /// it throws.
        /// </summary>
        private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("\u008A\u00ADµ·ó©\u0084\u0096\u009Cm&ZxyKfSW! +'", "èR\u0096ïo'"));
    }
}
