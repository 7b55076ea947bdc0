/*
 * Keeps an editor's undo and redo history as two linked lists of entries, with the newest entry at
 * the end of each. Named groups are bracketed by an opening marker (kind _xxxx_xxxxxxx_x_xxx_xxxx)
 * and a closing marker (kind _x___x_xxx__x_____xx). Undo pops one entry or one whole group from
 * the undo list, replays it through the editor and restoreState, and records mirrored entries onto
 * the redo list; Redo does the reverse. BeginGroup and EndGroup add markers, and the range methods
 * shift or trim both lists so they stay consistent with edits made outside the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio.Sys;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class UndoRedoHistory
    {
        /// <summary>
        /// Built once per type from a key-scrambled string, so DecodeString must be static and
        /// usable before any instance exists.
        /// </summary>
        private static readonly _xx_xx_____xxxx_xx_x_x.ILogger Logger =
_xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(DecodeString("6áñó·íÈÊÐÐí\u009F¿¼°«\u008C\u009A\u009Adoc", "#)Çi\u0099å1\u0087n"));
        /// <summary>
        /// Receives applied entries and is told when the outermost group is closed.
        /// </summary>
        private readonly _xxxxx____x_x_x___xx_xx_ _editor;

        /// <summary>
        /// Counts BeginGroup calls minus EndGroup calls, apart from the lists; Clear does not reset
        /// it.
        /// </summary>
        private int _groupDepth;

        /// <summary>
        /// Newest entry is Last; both lists are always walked from Last backwards.
        /// </summary>
        private readonly LinkedList<__xx_x_xx_x__xxxx__xx__>
            _undoList = new LinkedList<__xx_x_xx_x__xxxx__xx__>();

        private readonly LinkedList<__xx_x_xx_x__xxxx__xx__>
            _redoList = new LinkedList<__xx_x_xx_x__xxxx__xx__>();

        public UndoRedoHistory(_xxxxx____x_x_x___xx_xx_ editor)
        {
            _editor = editor;
        }

        public bool CanUndo => _undoList.Last != null;

        public bool CanRedo => _redoList.Last != null;

        public void Clear()
        {
            _undoList.Clear();
            _redoList.Clear();
        }

        /// <summary>
        /// Drops only the redo entries; the undo entries and group depth are kept.
        /// </summary>
        public void ClearRedo()
        {
            _redoList.Clear();
        }

        /// <summary>
        /// XORs each char with a value derived from the first four key chars, so running it twice
        /// with the same key returns the input; keys shorter than four chars throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string cipherText, string key)
        {
            // The char cast wraps the sum modulo 65536; the later arithmetic is int, so seed + i *
            // 7 does not wrap before the modulo.
            var seed = (char)(key[0] + key[1] +
                              key[2] + key[3]);
            var chars = cipherText.ToCharArray();
            // For example, with a seed of 100, char 2 is XORed with (100 + 14) % 255 = 114; the
            // mask is always in 0..254.
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^
                    (seed + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Reverts the newest unit, either a single entry or a whole group, so one call undoes a
        /// group as a single step.
        /// </summary>
        public void Undo(RemarkRange document,
            Action<RemarkRange> restoreState)
        {
            if (!CanUndo)
                throw new Exception(DecodeString("", "\u00196sêná\u009C"));

            // Checks before and after the change; an unbalanced list throws here instead of being
            // partly replayed.
            ValidateStacks(true, true);

            // Markers are popped closing-first, so the depth goes negative and the loop stops when
            // the matching opening marker brings it back to zero. A plain entry leaves it at zero,
            // so only one pass runs.
            var groupDepth = 0;
            do
            {
                var entry = _undoList.Last.Value;
                _undoList.RemoveLast();
                // The marker recorded on the redo list is the opposite kind from the one popped,
                // so the redo list reads in the same bracket order as the undo list.
                if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                {
                    groupDepth++;
                    Record(
                        __xx_x_xx_x__xxxx__xx__.__x_x______x_x__x___x___(document,
                            entry._xx____xxx___x____xx____), _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
                else if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                {
                    // The first marker met when undoing a group is the closing one; this pushes an
                    // opening marker as the first redo entry of the group.
                    groupDepth--;
                    Record(
                        __xx_x_xx_x__xxxx__xx__.___x_x___xxxxx__xx__x_xx(document,
                            entry._xx____xxx___x____xx____), _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
                else if (entry._x_xxx_xxxx_x_xx____xx_x ==
                         __xxx_xx_xx__xxxx__xxx._x_x_xx_xx___x_xx__x_x)
                {
                    // For this kind the saved state is restored before the editor applies the
                    // entry; for the others the order is reversed.
                    restoreState(entry.______xxxx_xx_x___x_x_);
                    ApplyEntry(entry, _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx,
                        document);
                }
                else
                {
                    // ApplyEntry throws unless the kind is ____x____x__x_xx_______ or
                    // _x_x_xx_xx___x_xx__x_x; its returned position is not used here.
                    ApplyEntry(entry, _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx,
                        document);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
            } while (groupDepth != 0);

            // Applied entries record their inverse onto the redo list through the editor, so the
            // redo side must balance as well.
            ValidateStacks(true, true);
        }


        /// <summary>
        /// Mirrors Undo on the redo list. Entries recorded in this mode go onto the undo list
        /// without clearing the redo list, so later redo steps survive.
        /// </summary>
        public void Redo(RemarkRange document,
            Action<RemarkRange> restoreState)
        {
            if (!CanRedo)
                throw new Exception(DecodeString("", "³C(É²7\u000B\u0007~"));


            ValidateStacks(true, true);

            var groupDepth = 0;
            do
            {
                // A closing marker popped here is re-recorded as an opening one, and the later
                // closing marker passes Record's pair check because that opening marker was just
                // added to the undo list.
                var entry = _redoList.Last.Value;
                _redoList.RemoveLast();
                if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                {
                    groupDepth++;
                    Record(
                        __xx_x_xx_x__xxxx__xx__.__x_x______x_x__x___x___(document,
                            entry._xx____xxx___x____xx____), _x_x_x__x_xx______xxx__x._xxx___xxxx__xx_xx___x);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
                else if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                {
                    groupDepth--;
                    Record(
                        __xx_x_xx_x__xxxx__xx__.___x_x___xxxxx__xx__x_xx(document,
                            entry._xx____xxx___x____xx____), _x_x_x__x_xx______xxx__x._xxx___xxxx__xx_xx___x);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
                else if (entry._x_xxx_xxxx_x_xx____xx_x ==
                         __xxx_xx_xx__xxxx__xxx._x_x_xx_xx___x_xx__x_x)
                {
                    restoreState(entry.______xxxx_xx_x___x_x_);
                    ApplyEntry(entry, _x_x_x__x_xx______xxx__x._xxx___xxxx__xx_xx___x,
                        document);
                }
                else
                {
                    ApplyEntry(entry, _x_x_x__x_xx______xxx__x._xxx___xxxx__xx_xx___x,
                        document);
                    restoreState(entry.______xxxx_xx_x___x_x_);
                }
            } while (groupDepth != 0);

            ValidateStacks(true, true);
        }

        /// <summary>
        /// Walks each list from the newest entry, counting opening markers up and closing ones
        /// down. The undo total must equal expectedUndoDepth, the number of groups still open, and
        /// the redo total must be zero. On a mismatch it logs and throws with a trace.
        /// </summary>
        internal void ValidateStacks(bool checkUndo,  bool checkRedo, int expectedUndoDepth = 0)
        {
            var depth = 0;
            var trace = new StringBuilder();
            if (checkUndo)
            {
                var node = _undoList.Last;
                for (; node != null; node = node.Previous)
                {
                    if (node.Value._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    {
                        depth++;
                        // Each marker is written after a run of '>' or '<' as long as the current
                        // depth, which shows the nesting.
                        trace.Append(new string('>', Math.Abs(depth)));
                        trace.Append(node.Value._xx____xxx___x____xx____ +
                                     DecodeString("\u0081", "Ut\u0085<÷ \u0012ß"));
                    }
                    else if (node.Value._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                    {
                        depth--;
                        trace.Append(new string('<', Math.Abs(depth)));
                        trace.Append(node.Value._xx____xxx___x____xx____ +
                                     DecodeString("\u0016", "\u0088¡´=Z1Ç"));
                    }
                }

                // Balanced example: [open g, A, close g] counts -1 at close g and back to 0 at
                // open g.
                if (depth != expectedUndoDepth)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(_xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        DecodeString("Ñåöö\u0080ËÇÆÈã\u00AD£·ª\u0096Í\u0090\u009Es~y8vU\rCI-'7y~\u0002\u001E\u001C\u000FñÌêæéÌ\u0091\u0092", "") + $"{depth}"
                        + DecodeString("\u00AD", "\u0087.,e0,9®\u0003») ") + $"{expectedUndoDepth}"
                        + DecodeString("í«1§,D%C\u0010", "%\u000BE0×Ï{Fm") + $"{trace}"));
                    throw new Exception(DecodeString("íÑ¢¢ô·\u008B\u009A\u0084×\u0099tbak\u0002MUGJ-l:)A\u001F\u001D\u0019\u0013ã¥²þÒÈÛÅø¦º¥°åÆ", "\u001B\u0087ü\u0019Ó[ã") + $"{depth}"
                        + DecodeString("íÐëÞô¿â¥¥\"U:¬¶³£²\bH", "k|R\u0012\u0002") + $"{expectedUndoDepth}" + DecodeString("¯¨ÈäòÑÛûÝ³ýÄ", "l\u0011\u009e\u0007þÎ´÷") + $"{trace}");
                }
            }

            if (checkRedo)
            {
                // The trace builder is not reset, so the redo message also carries the undo trace.
                depth = 0;
                var node = _redoList.Last;
                for (; node != null; node = node.Previous)
                {
                    if (node.Value._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    {
                        depth++;
                        trace.Append(new string('>', Math.Abs(depth)));
                        trace.Append(node.Value._xx____xxx___x____xx____ +
                                     DecodeString("\n", "©\u008F7\u008Fô[ÐëÂ!"));
                    }
                    else if (node.Value._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                    {
                        depth--;
                        trace.Append(new string('<', Math.Abs(depth)));
                        trace.Append(node.Value._xx____xxx___x____xx____ +
                                     DecodeString("l", "c!¸)\t?B¤\u001CZ"));
                    }
                }

                if (depth != 0)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(_xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        DecodeString("0&Àêîùôßí·¨\u008e¼", "\u0083Þ{\u0002suL\r") + $"{depth}"
                        + DecodeString("\u0018úÜËÑß", "æÙuûM÷") + $"{0}" + DecodeString("¼à\ru\u0088Ýö3Ç", ")5³\u001A\u007FI@Þé³Ø<÷É") + $"{trace}"));
                    throw new Exception(DecodeString("ÌÀÈÜ\u009A\u00AD¡¼¢ý\u0083\u0099\u009D\u008Cq(ksmPC\u0012P3g9'3\r\r_X\u0018ôâáëæÌÀÃÖÿì", "ÛN\u008Bè¿Õê") + $"{depth}"
                        + DecodeString("¹\u008D\u0087ËÍÌ¦©¥½»Æ", "\u0013Ð[Z\u0018\u000B:B") + $"{0}" + DecodeString(">7YWCFJ\u0008,<lW", "¯Ar_\u00863<XuùÂÅ") + $"{trace}");
                }
            }
        }

        /// <summary>
        /// Replays one entry through the editor in the given mode; only the two kinds checked below
        /// are accepted, and every other kind throws.
        /// </summary>
        private _____xx___xxxxxxx_x_xx__ ApplyEntry(__xx_x_xx_x__xxxx__xx__ entry,
            _x_x_x__x_xx______xxx__x mode, RemarkRange document)
        {
            bool firstFlag, secondFlag;

            if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx.____x____x__x_xx_______)
                return _editor._xx_x__xx__x_xxxx____x_x(entry._x_x_x___xx__x__xxxx_x__,
                    entry.___x_x___xxx__x__xx__x_x, mode, document, out firstFlag,
                    out secondFlag);
            // For this kind the editor call has no position result, so the entry's own position is
            // returned instead.
            if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x_x_xx_xx___x_xx__x_x)
            {
                _editor.___xxxx__x_xx__xx_x____x(entry._x_x_x___xx__x__xxxx_x__,
                    entry.____xx___xxxxxx_xx_x__x, mode, document, out secondFlag);
                return entry._x_x_x___xx__x__xxxx_x__;
            }

            throw new Exception(DecodeString("°o~nzt@\u000BGW$(n4?\u0017\u0003\u001E\u0016_òôäþ\u0082", "ù?M¹qMcÙ=»n\u00159'±J\u009ct$\u0004Þ\u009eî\u00126¨\bâÃ*ÌM\u001b©Q}üÒE") + $"{entry._x_xxx_xxxx_x_xx____xx_x}");
        }

        /// <summary>
        /// Public entry point; asGroupRoot is only set through BeginGroup.
        /// </summary>
        public void Record(__xx_x_xx_x__xxxx__xx__ entry, _x_x_x__x_xx______xxx__x mode)
        {
            Record(entry, mode, false);
        }

        /// <summary>
        /// Routes an entry by mode: the first four modes add it to the undo list, undo mode adds it
        /// to the redo list, mode _xx_xxxxxxxxxxx_xxxxx__x records nothing, and any other mode
        /// throws.
        /// </summary>
        private void Record(__xx_x_xx_x__xxxx__xx__ entry,
            _x_x_x__x_xx______xxx__x mode, bool asGroupRoot)
        {
            // Wrapping the previous unit is allowed only for an opening marker recorded in the
            // mode that BeginGroup uses.
            if (asGroupRoot &&
                (entry._x_xxx_xxxx_x_xx____xx_x !=
                 __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx ||
                 mode !=
                 _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x))
                throw new InvalidOperationException(DecodeString("ÔÿË\u008BÇ\u009A¬\u00AD½±¸Ä\u0085\u009D\u0097,o}yhT\u000BEP4/n%.\u0006\u001C\u0018\u0017\nõ\u00ADõøÖÀßÙ", "\u0013ÄDÅ§Y\t"));


            // A closing marker needs an opening marker with the same name somewhere in the undo
            // list. Undo mode skips this check because its markers go to the redo list.
            if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx &&
                mode != _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx &&
                _undoList.Count(item =>
                    item._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx &&
                    item._xx____xxx___x____xx____ ==
                    entry._xx____xxx___x____xx____) == 0) // And that the pair is present.
                throw new Exception(DecodeString("t.h\"7)\u0007\u0003\u001B\u0017ç§ÝáýÑÞöÊÐ³½ô½\u008D\u009C\u009E\u0093Þqd`s\u0002@T\u0017",
                                        "\nP#¼îí\u000Cq\u0091\nfÀ") +
                                    entry._xx____xxx___x____xx____);


            if (mode == _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x ||
                mode == _x_x_x__x_xx______xxx__x._x_x_x_x_xx__x_xxx_xx__ ||
                mode == _x_x_x__x_xx______xxx__x._x_x____x_x_xx_xxxxxxxx_ ||
                mode == _x_x_x__x_xx______xxx__x._xxx___xxxx__xx_xx___x)
            {
                // An asGroupRoot opening marker is inserted before the last unit and takes over
                // that unit's saved state, so the unit becomes the first member of the new group.
                // A closing marker that directly follows an opening marker removes it instead, so
                // empty groups leave nothing.
                var groupStart = FindGroupStart(_undoList);
                if (asGroupRoot && groupStart != null)
                {
                    entry.______xxxx_xx_x___x_x_ = groupStart.Value.______xxxx_xx_x___x_x_;
                    _undoList.AddBefore(groupStart,
                        entry);
                }
                else if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx &&
                         _undoList.Last.Value._x_xxx_xxxx_x_xx____xx_x ==
                         __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    _undoList.RemoveLast();
                else
                    _undoList.AddLast(entry);

                // Only the two modes for new recordings clear redo; redo mode and
                // _x_x____x_x_xx_xxxxxxxx_ keep it.
                if (mode != _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x &&
                    mode != _x_x_x__x_xx______xxx__x._x_x_x_x_xx__x_xxx_xx__)
                    return;
                _redoList.Clear();
                return;
            }

            // Entries undone are stacked on the redo list in the order they are undone.
            if (mode ==
                _x_x_x__x_xx______xxx__x.__________xxxxx___x_xx)
            {
                _redoList.AddLast(entry);
                return;
            }


            if (mode !=
                _x_x_x__x_xx______xxx__x._xx_xxxxxxxxxxx_xxxxx__x)
                throw new Exception(DecodeString("±nqoyuG\nP[K/\":{\u0011\u0006\u0005\u0005\u001Dà", "u\u0017\t5MÅ#ÿ$n\u00adCÍ"));
        }

        /// <summary>
        /// Returns the first node of the newest unit: the last node if it is a plain entry,
        /// otherwise the opening marker that balances the trailing group. It returns null for an
        /// empty list or when an unclosed group is never balanced.
        /// </summary>
        private static LinkedListNode<__xx_x_xx_x__xxxx__xx__>
            FindGroupStart(LinkedList<__xx_x_xx_x__xxxx__xx__> list)
        {
            var depth = 0;


            for (var node = list.Last;
                 node != null;
                 node = node.Previous)
            {
                if (node.Value._x_xxx_xxxx_x_xx____xx_x ==
                    __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    depth++;
                else if (node.Value._x_xxx_xxxx_x_xx____xx_x ==
                         __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                    depth--;
                // Example: [A, open g, B, close g] goes -1, -1, then 0 at open g, which is
                // returned.
                if (depth == 0)
                    return node;
            }

            return null;
        }

        /// <summary>
        /// Records the marker before changing _groupDepth, so a throw from Record leaves the depth
        /// unchanged.
        /// </summary>
        internal void BeginGroup(RemarkRange document,
            string groupName, bool asGroupRoot = false)
        {
            Record(
                __xx_x_xx_x__xxxx__xx__.___x_x___xxxxx__xx__x_xx(document, groupName),
                _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x, asGroupRoot);
            _groupDepth++;
        }


        /// <summary>
        /// The closing marker is recorded before the depth check, so an unmatched EndGroup fails
        /// either in Record's pair check or below.
        /// </summary>
        internal void EndGroup(RemarkRange document,
            string groupName)
        {
            Record(
                __xx_x_xx_x__xxxx__xx__.__x_x______x_x__x___x___(document, groupName),
                _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x);
            _groupDepth--;
            if (_groupDepth < 0)
                throw new Exception(DecodeString("ØøÃÊÆÐ¶¢î\u00A0²\u0087\u0085Ñ\u009Frh{e<GOALWhm\u0007/\r\u00197\u0005\u0011ðüúôÆéÌÂÔ«¥¡ù\u0083\u0086\u0082\u0099\u0099`+epTOA@Hc'0,<\u000E\u0004\u001A\u001C¢ÚäöìÑëÁÕ´¸¦¸º¥\u0088\u0086\u0090nf|", "4Ã\\Bíø¼m") + $"{_groupDepth}");

            // The editor is called only when the outermost group closes, not for nested ones.
            if (_groupDepth == 0) _editor.____xx____x_______x__x_();
        }

        /// <summary>
        /// Depends only on BeginGroup and EndGroup call counts, not on the list contents.
        /// </summary>
        internal bool IsInGroup => _groupDepth > 0;

        /// <summary>
        /// Walking back from the newest entry, closed groups cancel out; the first opening marker
        /// that lifts the depth above zero is the innermost open group. Example: [open a, open b,
        /// X, close b] gives -1, -1, 0, then 1 at open a, so "a" is returned. Null means no group
        /// is open.
        /// </summary>
        internal string CurrentGroupName
        {
            get
            {
                var depth = 0;
                for (var node = _undoList.Last;
                     node != null;
                     node = node.Previous)
                {
                    if (node.Value._x_xxx_xxxx_x_xx____xx_x ==
                        __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                        depth--;
                    else if (node.Value._x_xxx_xxxx_x_xx____xx_x ==
                             __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    {
                        depth++;
                        if (depth > 0) return node.Value._xx____xxx___x____xx____;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// True when any entry in either list reports an overlap with the given range.
        /// </summary>
        internal bool IntersectsRange(_____xx___xxxxxxx_x_xx__ start,
            _____xx___xxxxxxx_x_xx__ end)
        {
            foreach (var undoEntry in _undoList)
                if (undoEntry.___xxx_x_xxxx_x___xx___x(start, end))
                    return true;

            foreach (var redoEntry in _redoList)
                if (redoEntry.___xxx_x_xxxx_x___xx___x(start, end))
                    return true;

            return false;
        }

        /// <summary>
        /// Applies the same shift to every entry in both lists so stored positions follow an edit
        /// made at position.
        /// </summary>
        internal void ShiftPositions(_____xx___xxxxxxx_x_xx__ position,
            int delta)
        {
            foreach (var undoEntry in _undoList)
                undoEntry._x_x____xxxx_xxxx_x_x_x(position, delta);

            foreach (var redoEntry in _redoList)
                redoEntry._x_x____xxxx_xxxx_x_x_x(position, delta);
        }

        /// <summary>
        /// Trims each list separately from its newest touching entry back to its oldest entry.
        /// </summary>
        internal void DiscardTouching(_____xx___xxxxxxx_x_xx__ start,
            _____xx___xxxxxxx_x_xx__ end)
        {
            DiscardTouching(_undoList, start, end);
            DiscardTouching(_redoList, start, end);
        }

        /// <summary>
        /// Finds the newest entry that touches the range. If it lies inside a group, the cut moves
        /// out to that group's outermost marker, so the whole group is removed with everything
        /// older and no marker is left unpaired.
        /// </summary>
        private void DiscardTouching(LinkedList<__xx_x_xx_x__xxxx__xx__> list,
            _____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end)
        {
            var depth = 0;
            LinkedListNode<__xx_x_xx_x__xxxx__xx__> groupBoundary = null;
            LinkedListNode<__xx_x_xx_x__xxxx__xx__> cutNode = null;
            for (var node = list.Last;
                 node != null;
                 node = node.Previous)
            {
                var entry = node.Value;
                var previousDepth = depth;
                if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._xxxx_xxxxxxx_x_xxx_xxxx)
                    depth++;
                else if (entry._x_xxx_xxxx_x_xx____xx_x == __xxx_xx_xx__xxxx__xxx._x___x_xxx__x_____xx)
                    depth--;


                // The node where the depth first leaves zero is the outer marker of the group
                // being entered; reaching zero again means the scan has left that group.
                if (previousDepth != depth && previousDepth == 0) groupBoundary = node;
                if (depth == 0) groupBoundary = null;
                if (entry.___xxx_x_xxxx_x___xx___x(start,
                    end))
                {
                    // Example: [A, open g, B, close g, C] with B touching sets the boundary at
                    // close g, so A through close g are removed and C is kept.
                    if (groupBoundary != null)
                    {
                        cutNode = groupBoundary;
                        break;
                    }

                    cutNode = node;
                    break;
                }
            }

            if (cutNode != null) RemoveThrough(list, cutNode);
        }

        /// <summary>
        /// Removes lastRemoved and every older node; newer nodes stay.
        /// </summary>
        private void RemoveThrough(LinkedList<__xx_x_xx_x__xxxx__xx__> list,
            LinkedListNode<__xx_x_xx_x__xxxx__xx__> lastRemoved)
        {
            var firstKept = lastRemoved.Next;
            // Cutting at the newest node empties the whole list.
            if (firstKept == null)
            {
                list.Clear();
                return;
            }

            // Removing from just before firstKept until it has no predecessor deletes the older
            // side one node at a time.
            while (firstKept.Previous != null)
                list.Remove(firstKept.Previous);
        }
    }
}
