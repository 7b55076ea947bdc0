/*
 * Turns a selected range into Markdown, extracts and pastes lists of nodes, and applies or merges
 * formatting for those nodes. ToMarkdown and PasteNodes first test the range's start position
 * (PasteNodes also tests its end); when that test passes they hand the work to the organizer
 * passed into a callback. Otherwise they collect the nodes that cover the range through a shared
 * helper and render them through a list-based renderer. GetSelectedNodes and PasteNodes both start
 * from that same node collection. ApplyFormat and the two merge helpers work on a node's blocks
 * and paragraph format rather than on text.
 */
using Ixlerio._xxxxxx_x__x_xxx_xxx_____;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using Ixlerio._xxxxx_x__xxx_xx_xx_xx__;
using ReverseMarkdown.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Ixlerio._xxxx___x_xx_xx_xxx_x.__xxx_x____x__x_x__x_x_____;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public partial class ______xx_x___x_____x__x_
    {
        #region HTML

        /// <summary>
        /// Has two paths. Elements taken from the start position's container are converted one by
        /// one and joined, or the nodes covering the range are rendered one per line, after the
        /// spacing flag on the blocks of plain paragraphs is recomputed.
        /// </summary>
        internal string ToMarkdown(__x_______xx__x___xxx___ range)
        {
            if (____x_xxxx_xx_xx_x_x_xx.___xxxxx_x__x__x_xx__(range.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                var elements = _xx____x__x_x_x___x_x_x_._x___xx__xxx___x_____(____x_xxxx_xx_xx_x_x_xx._x__xx_x_xx_x_____xxx_x(range.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx), false);
                for (int i = 0; i < elements.Length - 1; i++)
                {
                    // The callback assigns to the captured local s, so when it runs, the
                    // organizer's Markdown replaces the converted element before the substring
                    // replacement below is applied.
                    var s = _xx____x__x_x_x___x_x_x_._xxx_x_____xxx_____x_(elements[i], null);
                    _____xx_xxxx__xxxx_xxx._x__xxx_x__xx_xxxxxx__x(s, false, (Ixlerio.IIxlerioOrganizer organizer) =>
                    {
                        s = organizer._xx____x___x__x__xx__xx_.ToMarkdown(organizer._x_____xx____xxxx_xx_);
                    });

                    // A fixed substring in each converted element is replaced by a value from the
                    // helper class before the element is written back into the array that gets
                    // joined.
                    s = s.Replace(__x__x_xx_x___xxxxx__xxx("¦", "©YÝË\n¸\u00ADaI\\\u0090\r"), _xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);
                    elements[i] = s;
                }
                return string.Join(__x__x_xx_x___xxxxx__xxx("u", "\u0086[0öý\u009B~Ü<"), elements);
            }

            var result = _x_x___x_x______xx_xxxx(range);
            var sb = new StringBuilder();
            // A newline is added only between nodes, never before the first or after the last, so
            // three nodes rendered as "a", "b" and "c" give "a\nb\nc".
            foreach (var node in result)
            {
                // Nodes with this flag skip Markdown conversion and contribute the text produced
                // from their container instead.
                if(node.____x__x_xx_xxx____xx___)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('\n');
                    }
                    sb.Append(____x_xxxx_xx_xx_x_x_xx._x__xx_x_xx_x_____xxx_x(node.__xxxxx__xx____x__xx_xxx));
                    continue;
                }
                var markdownText = node._xx_xxxxx_xxxx_xx_xx_xxx();
                bool isHeader = _xx____x__x_x_x___x_x_x_._xx___x_xxx__x___xxx__x_(markdownText);
                bool isQuote = _xx____x__x_x_x___x_x_x_._xx______x_xx__xxxx___xx(markdownText);
                bool isCode = _xx____x__x_x_x___x_x_x_.__xx___xx_xxx_x_xx___x_(markdownText);
                bool isOrderedList = _xx____x__x_x_x___x_x_x_._xx____xxxxxxx__x_x___x_(markdownText, out _);

                // Only plain paragraphs, meaning not a header, quote, code or ordered list, get
                // their block spacing flags recomputed from the original text.
                if (!isHeader && !isQuote && !isCode && !isOrderedList)
                {
                    var origText = node._xx_xxxxx_xxxx_xx_xx_xxx(true);
                    var origSplited = ____x_xxxx_xx_xx_x_x_xx.___xxx_x_____xx__x___xx_(origText, ____x_xxxx_xx_xx_x_x_xx.__x__xx_xxxx__xx_xx_xxx(node.__xxxxx__xx____x__xx_xxx), ____x_xxxx_xx_xx_x_x_xx.___xxxxx_x__x__x_xx__(node.__xxxxx__xx____x__xx_xxx));
                    // The blocks list is indexed by the same i that walks origText, so this relies
                    // on there being one block per character of the original text.
                    for (int i = 0; i < origText.Length; i++)
                    {
                        var splittedBlock = node._xx__x_x_xx_xxxxx__xxxxx[i];
                        // A block ends up flagged if a space marker covers its index, or if it was
                        // already flagged and it is either a space character (char 32) or has its
                        // other flag set; in every other case the flag is cleared.
                        if (IsSpaceInserted(i, origSplited) || (node._xx__x_x_xx_xxxxx__xxxxx[i]._x___xxxxxxxx___x__x__ && (node._xx__x_x_xx_xxxxx__xxxxx[i].___xxxx_____x_xx_xx__xx == (char)32 || node._xx__x_x_xx_xxxxx__xxxxx[i]._x__xx__xxx__xxxx____xxx)))
                        {
                            splittedBlock._x___xxxxxxxx___x__x__ = true;
                        }
                        else
                        {
                            splittedBlock._x___xxxxxxxx___x__x__ = false;
                        }
                    }

                }

                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                // The node goes through the list renderer as a one-item list, and only the first
                // string is kept; the returned range is discarded.
                sb.Append(_x_x____xx_x_x_xx__xxxx(new List<_x___x____x_x_x_xx___xx> { node }, out _)[0]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Walks the markers in list order, looking only at markers of one kind, and returns the
        /// value of the last such marker whose position is at or before index. It stops at the
        /// first marker placed after index, so the markers must be sorted by position. Example:
        /// markers at 2 (true) and 5 (false) give true for index 3, false for index 6, and the
        /// default false for index 1.
        /// </summary>
        private bool IsSpaceInserted(int index, List<_xx__xxx_x_x__xx__x___xx> markers)
        {
            bool isSpaceInsert = false;
            for (int i = 0; i < markers.Count; i++)
            {
                if (markers[i]._x_x_xx_xxxx_x_xxx_xx_xx == _x_x___xx_xx___xx___x.__x_x___x___xxxx_x_xx_x)
                {
                    if(markers[i]._xx_____xxxxxx______x__ > index)
                    {
                        return isSpaceInsert;
                    }
                    else
                    {
                        isSpaceInsert = markers[i]._x_x_x__x__x___x_x_xxx__;
                    }
                }
            }
            return isSpaceInsert;
        }


        /// <summary>
        /// Returns null, not an empty list, when the range flag is false, so callers must check for
        /// null. Otherwise the collected nodes are filtered, and partial edge content may have its
        /// blocks cleared.
        /// </summary>
        internal List<_x___x____x_x_x_xx___xx> GetSelectedNodes(__x_______xx__x___xxx___ range)
        {
            if(!range.___x______xx__xxx____xx_)
            {
                return null;
            }

            List<_x___x____x_x_x_xx___xx> result = _x_x___x_x______xx_xxxx(range);
            result = ____xxx_xx___xx_x_x__xxx(result, false);
            if (result.Count > 0)
            {
                // When the first node's paragraph format has this flag, the first later node whose
                // leading block is flagged has its blocks cleared, and the scan stops there.
                if (result[0].__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx)
                {
                    for (int i = 1; i < result.Count; i++)
                    {
                        if (result[i]._xx__x_x_xx_xxxxx__xxxxx.Count > 0 && result[i]._xx__x_x_xx_xxxxx__xxxxx[0].__xxxxxx_x__xxxx_x__x_)
                        {
                            result[i]._xx__x_x_xx_xxxxx__xxxxx.Clear();
                            break;
                        }
                    }
                }
                // The same trimming runs from the end when the last node is flagged. This backward
                // scan can go as far as index 0 and can include the last node itself.
                if (result.Count > 1 && result[result.Count - 1].__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx)
                {
                    for (int i = result.Count - 1; i >= 0; i--)
                    {
                        if (result[i]._xx__x_x_xx_xxxxx__xxxxx.Count > 0 && result[i]._xx__x_x_xx_xxxxx__xxxxx[0].__xxxxxx_x__xxxx_x__x_)
                        {
                            result[i]._xx__x_x_xx_xxxxx__xxxxx.Clear();
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Produces the pasted text and sets resultRange to the range it reports. The paste is
        /// delegated to the callback's organizer when the start and end positions pass the check;
        /// otherwise a single node is chosen to merge the pasted nodes into.
        /// </summary>
        internal string PasteNodes(List<_x___x____x_x_x_xx___xx> nodes, __x_______xx__x___xxx___ range, out __x_______xx__x___xxx___ resultRange)
        {
            if (____x_xxxx_xx_xx_x_x_xx._xx_xxx_x__xx_xxxxxxxxx(range.__xxx__x__xx_x___x___x_, range._x_xx__x__xxxxx_xx___x_x))
            {
                return __x_x_xx_xx__x_____xxx_(range, out resultRange, (Ixlerio.IIxlerioOrganizer organizer) =>
                {
                    var markdownIxlerioText = organizer._xx____x___x__x__xx__xx_.PasteNodes(nodes, organizer._x_____xx____xxxx_xx_, out __x_______xx__x___xxx___ innerRange);
                    return new ______xx_x___x_____x__x_._x__x_x__xx_xx___x_xx_() { _x__x_xxxxx_____x__x___ = markdownIxlerioText, _xx_xxx__xxxx__x_xx_x_x_ = innerRange };
                });
            }

            _x___x____x_x_x_xx___xx uniteNode;
            List<_x___x____x_x_x_xx___xx> result = new List<_x___x____x_x_x_xx___xx>();
            if (range.___x______xx__xxx____xx_)
            {
                // For a range with the flag set, the covered nodes are combined by a helper and
                // the first result becomes the node to merge into.
                uniteNode = _x_xx___x_x_xx_x___xxxxx(_x_x___x_x______xx_xxxx(range)).First();
            }
            else if(____x_xxxx_xx_xx_x_x_xx.___xxxxx_x__x__x_xx__(range.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                __xx_x_xxxxxx_xx_xx___xx.__x_____xx__x_xxxxxx____(range.__xxx__x__xx_x___x___x_);
                __x_______xx__x___xxx___ currentBlockEnd = new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x() { _x__x_xxx_x__x_xxxx__ = range.__xxx__x__xx_x___x___x_, __x______xx___xx__xxx__ = range.__xxx__x__xx_x___x___x_, _x_x_xxxxxxx__xxxxxxxx__ = range.__xxx__x__xx_x___x___x_ });
                // At offset zero, the collapsed range is built from a position derived from the
                // start by a static helper rather than from the start itself. The collapsed range
                // is applied, and the paste is then retried through a recursive call.
                if (range.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ == 0)
                {
                    _xxxx__xxxx_x_xxx_xxx___ newStart = _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(range.__xxx__x__xx_x___x___x_);
                    currentBlockEnd = new __x_______xx__x___xxx___(new __x_x____x_x_x_xxxxx__x() { _x__x_xxx_x__x_xxxx__ = newStart, __x______xx___xx__xxx__ = newStart, _x_x_xxxxxxx__xxxxxxxx__ = newStart });
                }
                __xx_x_xxxxxx_xx_xx___xx._xx_xx__xx_xx___x_xxx_(currentBlockEnd, false);
                return PasteNodes(nodes, currentBlockEnd, out resultRange);
            }
            else
            {
                uniteNode = _x_x___x_x______xx_xxxx(range).First();
            }

            for (int i = 0; i < nodes.Count; i++)
            {
                _x___x____x_x_x_xx___xx currentNode = nodes[i];
                if (nodes.Count == 1)
                {
                    // With a single pasted node, its blocks are inserted before the first flagged
                    // block of the target node. IndexOf on a null FirstOrDefault result gives -1,
                    // which maps to 0 so the blocks are inserted at the front.
                    int exPosition = uniteNode._xx__x_x_xx_xxxxx__xxxxx.IndexOf(uniteNode._xx__x_x_xx_xxxxx__xxxxx.FirstOrDefault(block => block._x___x_xxx_xx_xxxxxxx__x));
                    exPosition = exPosition == -1 ? 0 : exPosition;
                    uniteNode._x_____________x_______(exPosition, currentNode._xx__x_x_xx_xxxxx__xxxxx);
                    result.Add(uniteNode);
                    return string.Join(__x__x_xx_x___xxxxx__xxx("ß", ""), _x_x____xx_x_x_xx__xxxx(result, out resultRange));
                }
                else if (i == 0)
                {
                    // The first of several pasted nodes becomes a new node with a copy of its
                    // paragraph format. It keeps the target's blocks up to the first flagged block
                    // and then takes the pasted blocks.
                    _x___x____x_x_x_xx___xx newNode = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(currentNode.__xxxxxx_x_xxxxxx_x__x_x), uniteNode.__xxxxx__xx____x__xx_xxx + i);
                    foreach (_x___x__x__xxx_xxxx__x_x block in uniteNode._xx__x_x_xx_xxxxx__xxxxx)
                    {
                        if (block._x___x_xxx_xx_xxxxxxx__x)
                            break;
                        newNode.__xx___xxx______x_x__(block);
                    }
                    newNode._x_____________x_______(newNode._xx__x_x_xx_xxxxx__xxxxx.Count, currentNode._xx__x_x_xx_xxxxx__xxxxx);
                    result.Add(newNode);
                }
                else if (i == nodes.Count -1)
                {
                    // The last pasted node is also built as a new node: its own blocks come first,
                    // and the target's flagged blocks are appended after them.
                    _x___x____x_x_x_xx___xx newNode = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(currentNode.__xxxxxx_x_xxxxxx_x__x_x), uniteNode.__xxxxx__xx____x__xx_xxx + i);
                    newNode._x_____________x_______(newNode._xx__x_x_xx_xxxxx__xxxxx.Count, currentNode._xx__x_x_xx_xxxxx__xxxxx);

                    int clarCount = 0;
                    foreach (_x___x__x__xxx_xxxx__x_x block in uniteNode._xx__x_x_xx_xxxxx__xxxxx)
                    {
                        if (block._x___x_xxx_xx_xxxxxxx__x)
                        {
                            newNode.__xx___xxx______x_x__(block);
                            clarCount++;
                        }else if(!block._x___x_xxx_xx_xxxxxxx__x && clarCount == 3)
                        {
                            newNode.__xx___xxx______x_x__(block);
                        }
                    }
                    result.Add(newNode);
                }
                else
                {
                    // Middle nodes are reused as they are and only renumbered from the target's
                    // index. For example, with a target index of 4 and three pasted nodes, the new
                    // nodes get 4, 5 and 6.
                    currentNode.__xxxxx__xx____x__xx_xxx = uniteNode.__xxxxx__xx____x__xx_xxx + i;
                    result.Add(currentNode);
                }
            }
            return string.Join(__x__x_xx_x___xxxxx__xxx("X", "\u009EÖa{"), _x_x____xx_x_x_xx__xxxx(result, out resultRange));
        }

        internal void ReplaceSelection(List<_x___x____x_x_x_xx___xx> nodes, __x_______xx__x___xxx___ range)
        {
            // The paste runs first and yields both the source text and the range to apply
            // afterwards. Two tables are then looked up from the original start and end containers
            // and passed along with that text, and the range from the paste is applied last.
            var src = __xx_x_xxxxxx_xx_xx___xx._xx____x___x__x__xx__xx_.PasteNodes(nodes, range, out __x_______xx__x___xxx___ editableString);
            var tempTable = __xx_x_xxxxxx_xx_xx___xx.__xx___x_xxx__x_____._x________xx_xx__xx__x_x(range.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx);
            var table = __xx_x_xxxxxx_xx_xx___xx.__xx___x_xxx__x_____._xxxxxxx__xx__xx____x(range._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx);
            __xx_x_xxxxxx_xx_xx___xx.______x__xx_xx_____xxx(src, tempTable, table, out bool isChanged, false);
            __xx_x_xxxxxx_xx_xx___xx._xx_xx__xx_xx___x_xxx_(editableString, false);
        }

        /// <summary>
        /// Works all or nothing: nothing happens for a null format or when any node already has a
        /// formatted block; otherwise the format is applied to every block of every node.
        /// </summary>
        internal void ApplyFormat(List<_x___x____x_x_x_xx___xx> nodes, _x___x__x__xxx_xxxx__x_x format)
        {
            if (format == null)
                return;
            if (nodes.Any(node => HasFormattedBlock(node)))
            {
                return;
            }
            foreach (var node in nodes)
            {
                foreach (var block in node._xx__x_x_xx_xxxxx__xxxxx)
                    block._xxx__xx___x_xx_x_____xx(format);
            }
        }

        private bool HasFormattedBlock(_x___x____x_x_x_xx___xx node)
        {
            // A block counts as formatted when it does not compare equal to a fresh block built
            // with (null, false).
            _x___x__x__xxx_xxxx__x_x emptyBlock = new _x___x__x__xxx_xxxx__x_x(null, false);
            if (node._xx__x_x_xx_xxxxx__xxxxx.Any(block => !block._x____x___x_xx_xxx__xxxx(emptyBlock)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null or empty list yields a new block built with null. Otherwise the fold starts from
        /// blocks[0], and each boolean is ORed in, so a flag set on any single block is set in the
        /// result. Each color is reset to SKColor.Empty as soon as one block differs, so colors A
        /// and B merge to Empty, while colors A and A stay A.
        /// </summary>
        private _x___x__x__xxx_xxxx__x_x MergeBlockFormats(List<_x___x__x__xxx_xxxx__x_x> blocks)
        {
            var result = new _x___x__x__xxx_xxxx__x_x(null);
            if (blocks != null && blocks.Count > 0)
            {
                result = blocks[0];
                foreach (var item in blocks)
                {
                    result._x____xxxxx___x_xxx____x |= item._x____xxxxx___x_xxx____x;
                    result.__xx_xxxxx_____xx__x__ |= item.__xx_xxxxx_____xx__x__;
                    result._x_xxx_x__x______xx_____ |= item._x_xxx_x__x______xx_____;
                    result.__xx_____xx____xxxxx__x_ |= item.__xx_____xx____xxxxx__x_;
                    result._xxxx_x_x_xx___xxx_x_x |= item._xxxx_x_x_xx___xxx_x_x;
                    // If either side has this property, a separate field is set to a fixed string
                    // value.
                    if (result.____xxxx_xxx______xx____ || item.____xxxx_xxx______xx____)
                        result.____x_xxxxx_x__x___x_x_ = __x__x_xx_x___xxxxx__xxx("÷", "\u0082ÄúU\u001EeW");
                    result._xxxxxxxx_x___x_xx_xx___ |= item._xxxxxxxx_x___x_xx_xx___;
                    result.___xx____x_xxxxxxxxxxxx |= item.___xx____x_xxxxxxxxxxxx;
                    result._xxx_x_xxx___xxx_xxxx_x |= item._xxx_x_xxx___xxx_xxxx_x;
                    result.___xx_x_x_x_x__x_x_x____ |= item.___xx_x_x_x_x__x_x_x____;
                    result.__xxxxxx_x__xxxx_x__x_ |= item.__xxxxxx_x__xxxx_x__x_;
                    if (result._xx_xx__xx_x_____x__xx != item._xx_xx__xx_x_____x__xx)
                    {
                        result._xx_xx__xx_x_____x__xx = SkiaSharp.SKColor.Empty;
                    }
                    if (result._xxxxxx___x_xxxxx_xxx_x_ != item._xxxxxx___x_xxxxx_xxx_x_)
                    {
                        result._xxxxxx___x_xxxxx_xxx_x_ = SkiaSharp.SKColor.Empty;
                    }
                }
            }
            return result;


        }

        /// <summary>
        /// Starts from a copy of the first paragraph format, made with the copy constructor. Each
        /// property that differs in a later item is reset to a neutral value: an enum member,
        /// Unknown, 0 or false. A null or empty list yields a default-constructed format.
        /// </summary>
        private __xxx__x____x______xx__x MergeParagraphFormats(List<__xxx__x____x______xx__x> paragraphs)
        {
            var blockEnd = new __xxx__x____x______xx__x();
            if (paragraphs != null && paragraphs.Count > 0)
            {
                blockEnd = new __xxx__x____x______xx__x(paragraphs[0]);
                foreach (var item in paragraphs)
                {
                    if (blockEnd._xxxxx____xx_xx__x___ != item._xxxxx____xx_xx__x___)
                    {
                        blockEnd._xxxxx____xx_xx__x___ = _x__x____xx__x____xx__x.____x__x__x_xxxxxx_xx_xx;
                    }
                    if (blockEnd._x__xxxxx_xxxx__xxx___x != item._x__xxxxx_xxxx__xxx___x)
                    {
                        blockEnd._x__xxxxx_xxxx__xxx___x = _x__xxxxxx___xxxx___xxxx.Unknown;
                    }
                    if (blockEnd.__xx_x__x___xx_xxx__xxx != item.__xx_x__x___xx_xxx__xxx)
                    {
                        blockEnd._x_xx_xxxx_x__x_xx_ = ___xxxx__xxx_xx_x___._x_xx__x____x_x__xx__x_x;
                    }
                    if (blockEnd.__xx__x_____x_xxxx_x != item.__xx__x_____x_xxxx_x)
                    {
                        blockEnd.__xx__x_____x_xxxx_x = 0;
                    }
                    if (blockEnd._xxxxx__x___xxx_x_x__x != item._xxxxx__x___xxx_x_x__x)
                    {
                        blockEnd._xxxxx__x___xxx_x_x__x = 0;
                    }
                    if (blockEnd.____x_x__x___xx_xxxx___x != item.____x_x__x___xx_xxxx___x)
                    {
                        blockEnd.__x__x_xx__xx__xx__xx_x = 0;
                    }
                    if (blockEnd._x_xxxxx_____xx_xx__xx__ != item._x_xxxxx_____xx_xx__xx__)
                    {
                        blockEnd._x_xxxxx_____xx_xx__xx__ = false;
                    }
                    if (blockEnd.__x___xx_xx_x__x____xx != item.__x___xx_xx_x__x____xx)
                    {
                        blockEnd.__x___xx_xx_x__x____xx = false;
                    }
                }
            }
            return blockEnd;
        }

        #endregion HTML
    }
}
