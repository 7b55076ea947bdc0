/*
 * Reads and edits the per-line formatting of a block, as part of the partial class
 * _xx_x_x__x_xxx_x_x____. One method works out the logical-line metadata and the physical-line
 * that describe a block. A second flattens the block's logical lines into one string. A third
 * applies optional attribute values to the marked physical-lines and serializes the result again,
 * and an internal wrapper passes that rewritten content on to _x_____xx__xxxx_xx___. Blocks that
 * pass the inner-block check, and for reading also the grid check, are not handled directly: the
 * work runs again through a callback on the organizer of the inner content, so the same methods
 * recurse into nested blocks. Edits are bounded by the marker flag on physical-lines: they start
 * at the first marked physical-line and stop after the third.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.___________________.___________;
using Ixlerio.___________________.__________________.______________;
using Ixlerio.___________________.__________________.___________;
using Ixlerio.______________.____.___;
using Ixlerio.________.___.__;
using Ixlerio._____________._____.__;
using Ixlerio.__________;
using SkiaSharp;
using WelreLio;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{

    /// <summary>
    /// Special stuff to Ixlerio blocks.
    /// </summary>
    public partial class _xx_x_x__x_xxx_x_x____
    {
        /// <summary>
        /// Gets the logical-line and the physical-line of the specified block.
        /// </summary>
        public void ___x__xx_x_x_x_xxxxx_x_x(

            /// <summary>
            /// Original block (contains offsets).
            /// </summary>
            _xxx___xxxx__xx_xx_____ block,

            /// <summary>
            /// Will be the logical-line.
            /// </summary>
            out _xx__x_x___x_x___x_____ logicalLine,

            /// <summary>
            /// Will be the physical-line.
            /// </summary>
            out __xxxxxx___x____xx_x_ physicalLine)
        {
            // The row comes from the block's position object and is checked against the count
            // returned by ___x_xxxxx___x___xx_x for the same source; a row equal to that count
            // still passes, and only a negative or larger row is rejected.
            int row = block._____xx_xxxxx__x_xxx._xxxxx_x___x____x____xxx;

            // Check if line is out of bound, or is an empty line.
            bool isOutOfBound = row < 0
                || row > _x___xxxx_xx_x___xx____.___x_xxxxx___x___xx_x(block._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);

            // Flagged blocks and out-of-range rows get freshly built default metadata and a
            // physical-line made from null and false, so callers always receive non-null out
            // values without any parsing.
            if (block._x__xx_xx_xx_x_x_x____x_ || isOutOfBound)
            {
                logicalLine = new _xx__x_x___x_x___x_____();

                physicalLine = new __xxxxxx___x____xx_x_(null, false);

                return;
            }

            // If the block is currently not selected,
            // make the parser NOT parse any inner-blocks.
            List<_xxxx_xxxx_xxx__x_xx_xxx> logicalLines = __xxx_x__xxx_xxxx__xxxxx(block, false, false, !block._x__x__xx____xx_xxx_xx_x);

            // When this check on the block's position and its second member succeeds, the inner
            // content's organizer handles the block instead of the lines parsed above.
            if (_x__x_xxx_x______x_x__x_.____xx___xx_x_xxx___xx__._x_xx_xxx_____xx__xxx___(
                block._____xx_xxxxx__x_xxx,
                block._xxx_x______x_x__x_x__))
            {
                // C# does not allow out parameters inside a lambda, so the callback writes into
                // these locals, which are copied out afterwards; if the callback never runs, these
                // initial values are what the caller receives.
                _xx__x_x___x_x___x_____ innerLogicalLine = new _xx__x_x___x_x___x_____();

                __xxxxxx___x____xx_x_ innerPhysicalLine = new __xxxxxx___x____xx_x_(null, false);

                // The lambda is given an organizer and runs this same method on the organizer's
                // inner object with the organizer's own block, so nested blocks are resolved
                // recursively; the discarded out value and the default return are not needed here.
                __x___x_xxx_xx___xxx(block, out _,
                    (organizer) =>
                    {
                        organizer.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(
                            organizer._x_x__x___xx___xxx___xx_,
                            out innerLogicalLine,
                            out innerPhysicalLine);

                        return default;
                    }, false);

                logicalLine = innerLogicalLine;

                physicalLine = innerPhysicalLine;

                return;
            }

            // Blocks that pass this check are read as a grid: the selected cells are flattened
            // into one string and parsed as fresh content, so the metadata comes from that text
            // rather than from the block's own logical lines.
            if (_x__x_xxx_x______x_x__x_._xxxxxxx___xx_x____xxxx(block))
            {
                // The grid is built from the block's source, this instance, and the asset found
                // for that same source.
                _x_xxx_x___x__x_x_xxxx grid = new _x_xxx_x___x__x_x_xxxx(
                    block._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___,
                    _x__x_xxx_x______x_x__x_,
                    _x__x_xxx_x______x_x__x_.____xx_xxx_xxx___xxx___(block._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___),
                    false);

                // The start and end bounds of the selection are read from the block's position and
                // its second member.
                _x__x_xxx_x______x_x__x_.___xxx__xx_xx___xx__x__x(
                    block._____xx_xxxxx__x_xxx,
                    block._xxx_x______x_x__x_x__,
                    out int startRow,
                    out int startColumn,
                    out int endRow,
                    out int endColumn);

                List<string> cells = new List<string>();

                // Rows run from startRow - 1 up to endRow - 1, while columns include both ends;
                // for example startRow 2, endRow 3, startColumn 0 and endColumn 1 visit rows 1 and
                // 2 and columns 0 and 1, which gives four cells in row-major order.
                for (int rowIndex = startRow - 1; rowIndex < endRow; rowIndex++)
                {
                    for (int columnIndex = startColumn; columnIndex <= endColumn; columnIndex++)
                    {
                        // Each grid cell becomes a string through _x_x_x__x_xxxx_xx__x__x_ with a
                        // null second argument before it is collected.
                        string cell = _xx_x__xx_x_xxxxx__x_xx._x_x_x__x_xxxx_xx__x__x_(
                            grid.___x____x____x_xx__xxx_(rowIndex, columnIndex),
                            null);

                        cells.Add(cell);
                    }
                }

                _xx__x_x___x_x___x_____ innerLogicalLine = new _xx__x_x___x_x___x_____();

                __xxxxxx___x____xx_x_ innerPhysicalLine = new __xxxxxx___x____xx_x_(null, false);

                // The cells are joined with the separator returned by __x_x________xx_xx__x and
                // handed to _x_x__x_x_x__x_x__xxx with false; its callback reads the resulting
                // organizer's metadata and physical-line through this same method.
                __x_x___xx__x_x_x__x___._x_x__x_x_x__x_x__xxx(string.Join(__x_x________xx_xx__x("Ø", ""), cells), false,
                    (organizer) =>
                    {
                        organizer.__xxx__xx__xx_xxx__x_xx.___x__xx_x_x_x_xxxxx_x_x(
                            organizer._x_x__x___xx___xxx___xx_,
                            out innerLogicalLine,
                            out innerPhysicalLine);
                    });

                logicalLine = innerLogicalLine;

                physicalLine = innerPhysicalLine;

                return;
            }

            // When the block's flag is false, only the first logical line is used, and since the
            // list is indexed at 0 it must hold at least one entry.
            if (!block._x__x__xx____xx_xxx_xx_x)
            {
                // The physical-line returned is the first one that carries the marker flag, and
                // the first logical line's own metadata is returned with it.
                __xxxxxx___x____xx_x_ firstMarkedLine = logicalLines[0]._xx____xx____xxxx__.FirstOrDefault(cell => cell._x__x_xxx_xx_x__x__xxxx);

                // A first logical line with no marked physical-line is treated as an error instead
                // of being answered with defaults.
                if (firstMarkedLine == null)
                {
                    throw new Exception(__x_x________xx_xx__x("/\u0012\u0014ïçû¶ûÍÅÖ\u0099£²¼¦³\u0091Ê\u009E\u009Ajbma<JD\u0011^P4 5/\u0016\u000C\u0014W\nàôçºÍÁÁÓ\u009D³£»µ\u0085Ç\u0089\u0090\u0088pb|~\0AAGQ\">%11\u0001M\u0007\u000Fãýõ¹", "*D¾?¦Vôä²"));
                }

                // When the logical line passes this check, the metadata field is filled from the
                // asset of the block's source before the metadata is handed out, so callers see
                // that value already set.
                if (_x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(logicalLines[0].______xx_xxxxx_x___x_xxx))
                {
                    _xxxx_x___xxx_x__x_xx_xx._xx_x__x__xx_x_x____xx__ asset = _x__x_xxx_x______x_x__x_.____xx_xxx_xxx___xxx___(block._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);

                    logicalLines[0]._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ = asset._x_x___x_____xx_______x_;
                }

                logicalLine = logicalLines[0]._xxxxxxx_xxxxx_x__x_x__x;

                physicalLine = firstMarkedLine;

                return;
            }

            // Gather all the valid logical-lines.
            List<_xxxx_xxxx_xxx__x_xx_xxx> validLogicalLines = __x____xxxxx_x____x_x__(logicalLines, false);

            // One metadata entry is collected per valid logical line, in order, so the merge below
            // sees them in the block's order.
            List<_xx__x_x___x_x___x_____> logicalLineMetadatas = new List<_xx__x_x___x_x___x_____>();

            // Gather all of the real physical lines.
            List<__xxxxxx___x____xx_x_> physicalLines = new List<__xxxxxx___x____xx_x_>();

            foreach (_xxxx_xxxx_xxx__x_xx_xxx validLogicalLine in validLogicalLines)
            {
                // The same asset lookup as in the single-line case runs for each valid logical
                // line, here keyed by that line's own member instead of the block's source.
                if (_x___xxxx_xx_x___xx____._x_____xxx_xx__x__x__xx(validLogicalLine.______xx_xxxxx_x___x_xxx))
                {
                    _xxxx_x___xxx_x__x_xx_xx._xx_x__x__xx_x_x____xx__ asset = _x__x_xxx_x______x_x__x_.____xx_xxx_xxx___xxx___(validLogicalLine.______xx_xxxxx_x___x_xxx);

                    validLogicalLine._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ = asset._x_x___x_____xx_______x_;
                }

                logicalLineMetadatas.Add(validLogicalLine._xxxxxxx_xxxxx_x__x_x__x);

                // The physical-lines of all valid logical lines are concatenated, so the merged
                // physical-line covers the whole block.
                physicalLines.AddRange(validLogicalLine._xx____xx____xxxx__);
            }

            // ___x__xx_x_xxxxxx__xx_x_ and __xxxxxxxxxx____xxx_x__ each reduce their list to one
            // value, so a block spanning several logical lines still reports one logical-line and
            // one physical-line.
            logicalLine = ___x__xx_x_xxxxxx__xx_x_(logicalLineMetadatas);

            physicalLine = __xxxxxxxxxx____xxx_x__(physicalLines);
        }

        /// <summary>
        /// Joins the content of every logical-line of the block into a standard string.
        /// </summary>
        public string ___x___x__x__xx_xx_xx__x(

            /// <summary>
            /// Original code.
            /// </summary>
            _xxx___xxxx__xx_xx_____ block,

            /// <summary>
            /// Selects which separator is put between the logical-lines.
            /// </summary>
            bool useFirstSeparator)
        {
            StringBuilder builder = new StringBuilder();

            // A null list from __xxxx_x_x___x_x__xxxx_ yields an empty string.
            List<_xxxx_xxxx_xxx__x_xx_xxx> logicalLines = __xxxx_x_x___x_x__xxxx_(block);

            if (logicalLines != null)
            {
                foreach (_xxxx_xxxx_xxx__x_xx_xxx logicalLine in logicalLines)
                {
                    // Each logical line's text is taken with both arguments false.
                    builder.Append(logicalLine.___x_x__x_x__xxxxxx_____(false, false));

                    // A separator is appended after every line, the last included, but only when
                    // there are two or more lines; lines A and B give A, separator, B, separator,
                    // while a single line is returned bare.
                    if (logicalLines.Count > 1)
                    {
                        // The flag only chooses which of the two separator strings from
                        // __x_x________xx_xx__x is used.
                        if (useFirstSeparator == true)
                        {
                            builder.Append(__x_x________xx_xx__x("ì", ""));
                        }
                        else
                        {
                            builder.Append(__x_x________xx_xx__x("\u001A", "ìÎ©ÔÜ\u0095"));
                        }
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Emit inner_block update event
        /// </summary>
        internal void _xxxxx_____x_xx__x_xxxxx(
            _xxx___xxxx__xx_xx_____ _x_xxx____x__xx_xxx___x,
            ____x__xxxx____xx___xx__? __x___xx___x_xx_xxx_x___ = default,
            ____xx_x_xxxx_x_xxx__x_? _x___x_xxxx____x______x = default,
            _x____xx__x__xx_xxx_xxx? _xx_x___x___x___xxx_x___ = default,
            int? _xxx_x_xx__xx_xxx__x__x = default,
            int? _x_____xxx_x__xxxxxx__xx = default,
            string _x_xxxx_x__x___x__xxxxx_ = null,
            string _xxxx__x_xx_____x____xx = null,
            SKColor? _xxx_xxx____x_x_x_x__x = default,
            SKColor? __xx__x_x_xx__xxx_xx____ = default,
            bool? __x___x_xx_xx___x_xx_ = default)
        {
            _xxx___xxxx__xx_xx_____ updatedBlock;

            // All optional attributes are forwarded unchanged, and the helper returns the new
            // content and reports through updatedBlock the block that content belongs to.
            string content = __xxxxx_x__xxxxxx__xxx__(_x_xxx____x__xx_xxx___x, out updatedBlock, __x___xx___x_xx_xxx_x___, _x___x_xxxx____x______x, _xx_x___x___x___xxx_x___, _xxx_x_xx__xx_xxx__x__x, _x_____xxx_x__xxxxxx__xx, _x_xxxx_x__x___x__xxxxx_, _xxxx__x_xx_____x____xx,
                _xxx_xxx____x_x_x_x__x, __xx__x_x_xx__xxx_xx____, __x___x_xx_xx___x_xx_);

            // The rewritten content and block are passed on with null for the two middle arguments
            // and false for the last.
            _x_____xx__xxxx_xx___(content, updatedBlock, null, null, false);
        }

        /// <summary>
        /// Applies the given attributes to the block and returns its updated content.
        /// </summary>
        private string __xxxxx_x__xxxxxx__xxx__(_xxx___xxxx__xx_xx_____ _xxxx_xxx__xx___xx_xxx_x, out _xxx___xxxx__xx_xx_____ _xxx_xx__x__xxxx_xxxx_x_, ____x__xxxx____xx___xx__? _x__xxxxxx_xx___xx__xxx_ = default, ____xx_x_xxxx_x_xxx__x_? __xx__x_x__xx__x__x_x___ = default, _x____xx__x__xx_xxx_xxx? _x____x_xx_xxxxx___xxx_x = default,
            int? ____xx__xx_x_xxx__x__x = default, int? _xxx_xxxxxx_____xxxx_xx = default, string _x_x_x_xx_xxxxxx_xx_x_x = null, string _xxx___xx___xx___xxx_x_x = null, SKColor? _x__x__xxx_xx_x_x__xxx_ = default, SKColor? __x_x__x__x_x_xx____xx_x = default, bool? _x_xxxxx____xx_x_xx__ = default)
        {
            // Blocks that pass this check on their position are edited inside the organizer of
            // their inner content, where the same method runs again on the organizer's block.
            if (_x___xxxx_xx_x___xx____._x_xx_xxx_____xx__xxx___(_xxxx_xxx__xx___xx_xxx_x._____xx_xxxxx__x_xxx, _xxxx_xxx__xx___xx_xxx_x._xxx_x______x_x__x_x__))
            {
                // The content returned here is the one the lambda wraps, and __x___x_xxx_xx___xxx
                // reports the updated block through the out parameter.
                return __x___x_xxx_xx___xxx(_xxxx_xxx__xx___xx_xxx_x, out _xxx_xx__x__xxxx_xxxx_x_,
                    (organizer) =>
                    {
                        string innerContent;

                        _xxx___xxxx__xx_xx_____ innerBlock;

                        // Every attribute but the final bool is passed into the recursive call,
                        // and that one is given as null, so the inner call sees it as absent.
                        innerContent =
                            organizer.__xxx__xx__xx_xxx__x_xx.__xxxxx_x__xxxxxx__xxx__(
                            organizer._x_x__x___xx___xxx___xx_,
                            out innerBlock,
                            _x__xxxxxx_xx___xx__xxx_,
                            __xx__x_x__xx__x__x_x___,
                            _x____x_xx_xxxxx___xxx_x,
                            ____xx__xx_x_xxx__x__x,
                            _xxx_xxxxxx_____xxxx_xx,
                            _x_x_x_xx_xxxxxx_xx_x_x,
                            _xxx___xx___xx___xxx_x_x,
                            _x__x__xxx_xx_x_x__xxx_,
                            __x_x__x__x_x_xx____xx_x,
                            null);

                        // The nested result type carries both the inner content and the inner
                        // block back to __x___x_xxx_xx___xxx.
                        return new _xx_x_x__x_xxx_x_x____._xxx__xx_x___x_x_x___x_()
                        {
                            ___x__x_xxx_xx_xx_____x_ = innerContent,
                            _xx_xx___x__xx_x_xxx_x_x = innerBlock
                        };
                    }, false);
            }
            else
            {
                // The block is parsed with all three flags false, unlike the reading method, which
                // passes the negated block flag as the last argument.
                List<_xxxx_xxxx_xxx__x_xx_xxx> logicalLines = __xxx_x__xxx_xxxx__xxxxx(_xxxx_xxx__xx___xx_xxx_x, false, false, false);

                // alterations stays empty when no toggle attribute is given, so every lookup below
                // falls back to false.
                Dictionary<____x__xxxx____xx___xx__, bool> alterations = new Dictionary<____x__xxxx____xx___xx__, bool>();

                if (_x__xxxxxx_xx___xx__xxx_.HasValue)
                {
                    // The map is computed from the valid logical lines, filtered with the negated
                    // block flag, and holds per attribute whether it already counts as set; that
                    // answer decides whether each toggle below turns a marker on or off.
                    alterations = _x__xxx___x_x_xxx__xx_xx(
                        __x____xxxxx_x____x_x__(logicalLines, !_xxxx_xxx__xx___xx_xxx_x._x__x__xx____xx_xxx_xx_x),
                        _xxxx_xxx__xx___xx_xxx_x,
                        _x_xxxxx____xx_x_xx__);
                }

                // markedCount counts the marked physical-lines seen across all logical lines; it
                // decides which logical lines get metadata changes and when the whole walk stops
                // at three.
                int markedCount = 0;

                foreach (_xxxx_xxxx_xxx__x_xx_xxx logicalLine in logicalLines)
                {
                    // A logical line counts as collapsed only when both the block flag and the
                    // line's own flag are set.
                    bool isCollapsed = _xxxx_xxx__xx___xx_xxx_x._x__x__xx____xx_xxx_xx_x && logicalLine._x_xxxxx_xxx_xxxx____xxx;

                    // Because && binds tighter than ||, metadata changes apply to a logical line
                    // that has its own flag set, or to any line reached while one or two marked
                    // physical-lines have already been counted.
                    if (logicalLine._x__x__xxx__x_x__xxxxx_x == true
                        || markedCount > 0 && markedCount < 3)
                    {
                        // Giving this attribute first replaces the metadata with a new instance,
                        // so earlier heading, bullet and code settings are dropped before the new
                        // one is applied.
                        if (__xx__x_x__xx__x__x_x___.HasValue)
                        {
                            logicalLine._xxxxxxx_xxxxx_x__x_x__x = new _xx__x_x___x_x___x_____();

                            if (isCollapsed == false && __xx__x_x__xx__x__x_x___.HasValue)
                            {
                                // Heading levels choose a style value, and bullet kinds set a
                                // bullet field, a flag or an ordered start of 1; a collapsed
                                // logical line gets none of these and keeps the freshly reset
                                // metadata.
                                switch (__xx__x_x__xx__x__x_x___.GetValueOrDefault())
                                {
                                    case ____xx_x_xxxx_x_xxx__x_.H1:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx.____x__xxx___xx_xx___xx_;
                                        break;
                                    case ____xx_x_xxxx_x_xxx__x_.H2:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx.__x_x___xx_x___x_x_xx_x_;
                                        break;
                                    case ____xx_x_xxxx_x_xxx__x_.H3:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._x_____x__x___xx_____xx_;
                                        break;
                                    case ____xx_x_xxxx_x_xxx__x_.H4:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._xxxx______x_x___xxxxxx_;
                                        break;
                                    case ____xx_x_xxxx_x_xxx__x_.H5:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._x_x_____xx_____x___xx_x;
                                        break;
                                    case ____xx_x_xxxx_x_xxx__x_.H6:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx.___xxxx_______xx_x_x;
                                        break;

                                    // .: Bullet
                                    case (____xx_x_xxxx_x_xxx__x_.BulletTodoOrDone):
                                        // BulletTodoOrDone and BulletTodo map to the same value,
                                        // and only BulletDone picks the other one.
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x.__xxxxxx___x_xxxx__x_x_x
                                            = ___xxxx_xx_xx_xx_xxxxx_._x___x_x_x_xxxxx___xx_;
                                        break;
                                    case (____xx_x_xxxx_x_xxx__x_.BulletTodo):
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x.__xxxxxx___x_xxxx__x_x_x
                                            = ___xxxx_xx_xx_xx_xxxxx_._x___x_x_x_xxxxx___xx_;
                                        break;
                                    case (____xx_x_xxxx_x_xxx__x_.BulletDone):
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x.__xxxxxx___x_xxxx__x_x_x
                                            = ___xxxx_xx_xx_xx_xxxxx_.__xx_xx___xxx__x_____x_;
                                        break;

                                    case (____xx_x_xxxx_x_xxx__x_.BulletUnordered):
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx = true;
                                        break;

                                    case (____xx_x_xxxx_x_xxx__x_.BulletOrdered):
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x.____x___xxx__xx___xx = 1;
                                        break;

                                    default: break;
                                }
                            }

                            if (__xx__x_x__xx__x__x_x___.HasValue)
                            {
                                // This switch runs even for collapsed lines: Normal sets the plain
                                // style, and Code sets the code flag, which later keeps marker
                                // edits off this logical line.
                                switch (__xx__x_x__xx__x__x_x___.GetValueOrDefault())
                                {
                                    case ____xx_x_xxxx_x_xxx__x_.Normal:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._xx___xx___x__xx_x_x__x;
                                        break;

                                    case ____xx_x_xxxx_x_xxx__x_.Code:
                                        logicalLine._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ = true;
                                        break;

                                    default: break;
                                }
                            }
                        }

                        // The remaining metadata values are set only when supplied and go on top
                        // of whatever the attribute switch left, collapsed lines included.
                        if (_x____x_xx_xxxxx___xxx_x.HasValue)
                        {
                            logicalLine._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__
                                = _x____x_xx_xxxxx___xxx_x.Value;
                        }

                        if (____xx__xx_x_xxx__x__x.HasValue)
                        {
                            logicalLine._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__
                                = ____xx__xx_x_xxx__x__x.Value;
                        }

                        if (_xxx_xxxxxx_____xxxx_xx.HasValue)
                        {
                            logicalLine._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_
                                = _xxx_xxxxxx_____xxxx_xx.Value;
                        }
                    }

                    // Detect the current paragraph: from the first to the last non-space physical-line.
                    __xxxxxx___x____xx_x_ firstPhysicalLine = logicalLine._xx____xx____xxxx__.FirstOrDefault(cell => cell._x_x_xxxxxxxxxxxx_____x != ' ');

                    // Comparing the nullable character with a space is true for a null value, so
                    // only physical-lines holding exactly a space are trimmed; a logical line made
                    // only of spaces is skipped entirely.
                    if (firstPhysicalLine != null)
                    {
                        __xxxxxx___x____xx_x_ lastPhysicalLine = logicalLine._xx____xx____xxxx__.LastOrDefault(cell => cell._x_x_xxxxxxxxxxxx_____x != ' ');

                        // IndexOf returns the first occurrence, so the range runs from the first
                        // to the last non-space entry, with leading and trailing spaces left out.
                        int firstIndex = logicalLine._xx____xx____xxxx__.IndexOf(firstPhysicalLine);

                        int lastIndex = logicalLine._xx____xx____xxxx__.IndexOf(lastPhysicalLine);

                        for (int index = firstIndex; index <= lastIndex; index++)
                        {
                            __xxxxxx___x____xx_x_ physicalLine = logicalLine._xx____xx____xxxx__[index];

                            // A marked physical-line raises the count before it is edited, so the
                            // first marked line is itself part of the edit.
                            if (physicalLine._x__x_xxx_xx_x__x__xxxx == true)
                            {
                                markedCount++;

                                // In a collapsed logical line, marked physical-lines are counted
                                // but left untouched, and the stop check below is skipped for
                                // them; the outer check still ends the walk once the count reaches
                                // three.
                                if (isCollapsed == true)
                                {
                                    // Prevent affecting the second, third, etc., physical-line.
                                    continue;
                                }
                            }

                            // Physical-lines are edited only after the first mark has been seen
                            // and only when the logical line is not code, so code lines keep their
                            // markers.
                            if (markedCount != 0
                                && logicalLine
                                ._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___ == false)
                            {
                                if (_x__xxxxxx_xx___xx__xxx_.HasValue
                                    && _x__xxxxxx_xx___xx__xxx_.HasValue)
                                {
                                    bool wasSet;

                                    // The toggle cases share one rule: the flag becomes the
                                    // opposite of what alterations reports for that attribute,
                                    // which is false when the key is missing, so an attribute
                                    // already set across the range is removed and otherwise added.
                                    switch (_x__xxxxxx_xx___xx__xxx_.GetValueOrDefault())
                                    {
                                        case ____x__xxxx____xx___xx__.__x_______x_x_x_____x_xx:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__.__x_______x_x_x_____x_xx)
                                                ? alterations[____x__xxxx____xx___xx__.__x_______x_x_x_____x_xx]
                                                : false;
                                            physicalLine.__x_xxxx_xx_x_x__x_x__xx
                                                = !wasSet;
                                            break;
                                        case ____x__xxxx____xx___xx__.___xx__xxxx___x_x____xxx:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__.___xx__xxxx___x_x____xxx)
                                                ? alterations[____x__xxxx____xx___xx__.___xx__xxxx___x_x____xxx]
                                                : false;
                                            physicalLine._xxx_x_x__xx_x___x__xx__
                                                = !wasSet;
                                            break;
                                        case ____x__xxxx____xx___xx__._xx_xxx_x_xx___x_x_x____:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__._xx_xxx_x_xx___x_x_x____)
                                                ? alterations[____x__xxxx____xx___xx__._xx_xxx_x_xx___x_x_x____]
                                                : false;
                                            physicalLine.__x_xxxxx__xx_____x_xx_
                                                = !wasSet;
                                            break;
                                        case ____x__xxxx____xx___xx__._x_x____xx_xxx_xx__:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__._x_x____xx_xxx_xx__)
                                                ? alterations[____x__xxxx____xx___xx__._x_x____xx_xxx_xx__]
                                                : false;
                                            physicalLine.___xx__xx____xx_x_xx__xx
                                                = !wasSet;
                                            break;
                                        // When this attribute is not yet set, the flag
                                        // _x_xxxx_____x__xx_xx__x is cleared; when it is set, the
                                        // flag turns true only for a character that passes
                                        // _xx______x_xxxxx___x_x and is otherwise left as it was.
                                        case ____x__xxxx____xx___xx__.__x___xxxxxx_xxxxx___xx:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__.__x___xxxxxx_xxxxx___xx)
                                                ? alterations[____x__xxxx____xx___xx__.__x___xxxxxx_xxxxx___xx]
                                                : false;

                                            if (wasSet == false)
                                            {
                                                physicalLine._x_xxxx_____x__xx_xx__x = false;
                                            }
                                            else
                                            {
                                                if (physicalLine._x_x_xxxxxxxxxxxx_____x.HasValue)
                                                {
                                                    if (_xx_x__xx_x_xxxxx__x_xx._xx______x_xxxxx___x_x(physicalLine._x_x_xxxxxxxxxxxx_____x.Value) == true)
                                                    {
                                                        physicalLine._x_xxxx_____x__xx_xx__x = true;
                                                    }
                                                }
                                            }

                                            // The fence is cleared to null when the attribute is
                                            // removed, and otherwise computed from the surrounding
                                            // physical-lines so that consecutive lines share one
                                            // fence.
                                            physicalLine._xxx__xx_xx_x_xx__x_x
                                                = wasSet
                                                ? null
                                                : _xx_x_x___xx____xx___(physicalLine, logicalLine);
                                            break;
                                        case ____x__xxxx____xx___xx__.___xxx______x__x_xx__x_:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__.___xxx______x__x_xx__x_)
                                                ? alterations[____x__xxxx____xx___xx__.___xxx______x__x_xx__x_]
                                                : false;
                                            // These two markers exclude each other: turning this
                                            // one on clears the other, while turning it off leaves
                                            // the other unchanged.
                                            physicalLine.___x_x___xxxx___x__x_xxx
                                                = !wasSet;
                                            physicalLine.__x_xx_xxx___x_x___xxx_x
                                                = !physicalLine.___x_x___xxxx___x__x_xxx
                                                && physicalLine.__x_xx_xxx___x_x___xxx_x;
                                            break;
                                        case ____x__xxxx____xx___xx__._xx__xxxx_x_xxxx_xx_xxx_:
                                            wasSet = alterations
                                                .ContainsKey(____x__xxxx____xx___xx__._xx__xxxx_x_xxxx_xx_xxx_)
                                                ? alterations[____x__xxxx____xx___xx__._xx__xxxx_x_xxxx_xx_xxx_]
                                                : false;
                                            // This case mirrors the previous one with the two
                                            // flags swapped.
                                            physicalLine.__x_xx_xxx___x_x___xxx_x
                                                = !wasSet;
                                            physicalLine.___x_x___xxxx___x__x_xxx
                                                = !physicalLine.__x_xx_xxx___x_x___xxx_x
                                                && physicalLine.___x_x___xxxx___x__x_xxx;
                                            break;
                                        case ____x__xxxx____xx___xx__.__xxxxx_xxx_x_x_xx____x_:
                                            // Clear every marker.
                                            physicalLine.__x_xxxx_xx_x_x__x_x__xx = false;

                                            physicalLine._xxx_x_x__xx_x___x__xx__ = false;

                                            physicalLine.__x_xxxxx__xx_____x_xx_ = false;

                                            physicalLine.___xx__xx____xx_x_xx__xx = false;

                                            physicalLine.___x_x___xxxx___x__x_xxx = false;

                                            physicalLine.__x_xx_xxx___x_x___xxx_x = false;

                                            // The fence is cleared as well, since no marker that
                                            // uses it remains.
                                            physicalLine._xxx__xx_xx_x_xx__x_x = null;
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                // For the two string attributes, null leaves the value alone, an
                                // empty string clears it to null, and any other text replaces it.
                                if (_x_x_x_xx_xxxxxx_xx_x_x != null)
                                {
                                    physicalLine._xx_x___xx_xxx_xxx_x__x
                                        = _x_x_x_xx_xxxxxx_xx_x_x == ""
                                        ? null : _x_x_x_xx_xxxxxx_xx_x_x;
                                }

                                if (_xxx___xx___xx___xxx_x_x != null)
                                {
                                    physicalLine.__x_____x_____xx_x______
                                        = _xxx___xx___xx___xxx_x_x == ""
                                        ? null : _xxx___xx___xx___xxx_x_x;
                                }

                                // Colors are copied only when supplied, and this method offers no
                                // value that clears them.
                                if (_x__x__xxx_xx_x_x__xxx_.HasValue)
                                {
                                    physicalLine._xx_xxx___xx_xx_xx_____
                                        = _x__x__xxx_xx_x_x__xxx_.Value;
                                }

                                if (__x_x__x__x_x_xx____xx_x.HasValue)
                                {
                                    physicalLine._xxx_x_x_x_x_xx_xx___xx_
                                        = __x_x__x__x_x_xx____xx_x.Value;
                                }

                                // Flow-control
                                if (markedCount == 3)
                                {
                                    // Reaching the third marked physical-line ends the inner loop
                                    // once that line has been edited.
                                    break;
                                }
                            }
                        }

                        // The same count also stops the outer loop, so no later logical line is
                        // touched once three marks have been seen.
                        if (markedCount == 3)
                        {
                            break;
                        }
                    }
                }

                // _x_xx__x__xxx__xx_x_xx__ serializes the logical lines again and also yields the
                // updated block, and the pieces are joined with the separator from
                // __x_x________xx_xx__x.
                return string.Join(__x_x________xx_xx__x("Ý", "ÐKfU"),
                    _x_xx__x__xxx__xx_x_xx__(
                    logicalLines,
                    out _xxx_xx__x__xxxx_xxxx_x_));
            }
        }

        /// <summary>
        /// Gets the backtick fence for an inline-code physical-line: one backtick more than
        /// the longest run of backticks inside the marked physical-lines.
        /// </summary>
        private string _xx_x_x___xx____xx___(__xxxxxx___x____xx_x_ physicalLine, _xxxx_xxxx_xxx__x_xx_xxx logicalLine)
        {
            // Only the physical-lines of the given logical line are scanned.
            List<__xxxxxx___x____xx_x_> physicalLines = logicalLine._xx____xx____xxxx__;

            int index = physicalLines.IndexOf(physicalLine);

            // When the previous physical-line already has a fence, it is reused so a run of
            // inline-code lines shares one fence; the first physical-line has no predecessor and
            // always computes its own.
            if (index > 0
                && physicalLines[index - 1]._xxx__xx_xx_x_xx__x_x != null)
            {
                return physicalLines[index - 1]._xxx__xx_xx_x_xx__x_x!;
            }

            // Scanning starts at the first marked physical-line and counts consecutive backticks,
            // starting over at any other character.
            int markedCount = 0;

            int currentRun = 0;

            int longestRun = 0;

            foreach (__xxxxxx___x____xx_x_ current in physicalLines)
            {
                if (current._x__x_xxx_xx_x__x__xxxx == true)
                {
                    markedCount++;
                }

                if (markedCount != 0)
                {
                    // A null character counts as a non-backtick and breaks the run.
                    if (current._x_x_xxxxxxxxxxxx_____x == '`')
                    {
                        currentRun++;

                        if (currentRun > longestRun)
                        {
                            longestRun = currentRun;
                        }
                    }
                    else
                    {
                        currentRun = 0;
                    }

                    // The scan stops at the third marked physical-line, which matches the edit
                    // range in __xxxxx_x__xxxxxx__xxx__.
                    if (markedCount == 3)
                    {
                        break;
                    }
                }
            }

            // The fence is one backtick longer than the longest run: no backticks gives a single
            // backtick, and a run of two gives three.
            return new string('`', longestRun + 1);
        }
    }
}
