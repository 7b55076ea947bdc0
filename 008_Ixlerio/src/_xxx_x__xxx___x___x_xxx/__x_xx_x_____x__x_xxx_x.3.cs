/*
 * Reads and writes the block style and character attributes of a range given as a
 * __x__x___x_xxxxx_xxx__x_ value, which carries a text, a position and flags. The reading method
 * takes one of five paths: empty results for a flagged or out-of-range position, a nested
 * organizer's method of the same name, joined cell texts from a table built over the whole text,
 * the first block alone, or a combination over merged blocks. The writing method parses the range
 * into blocks and applies the given block type, alignment, numbers, rule toggles, texts and colors
 * to at most the first three lines. It then rebuilds the text and a target, which
 * _x___x_x__x_x_xx__x__xx passes together to __xx_xxxxx______xx_x_. Another method joins the block
 * texts with one of two separators.
 */
using HtmlAgilityPack;
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio._x_x__xxx_x_xxxxx__x_._xxx_x_x_x__x_xxxx_;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Unicode;
using System.Web;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public partial class __x_xx_x_____x__x_xxx_x
    {
        /// <summary>
        /// Assigns both outs on every return path, using fresh empty objects when no formatting can
        /// be read.
        /// </summary>
        public void _x___xxx_x_x_x__xxxxxxx_(__x__x___x_xxxxx_xxx__x_ _xxx___xxxxx_x_x_xxxx_x, out ____x__x__xxx___xx_xx_xx ___xxx___xx__xx___x__xx_, out _x_x__xx_xx_x__x_x_x__ _______x_xx_x_x_x_x____x) 
        {
            //Position
            if (_xxx___xxxxx_x_x_xxxx_x.__xx__xx_x_xx__xxxxx____ || _xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx < 0 || _xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx > _x_____x___xx____x__xxxx._xx_x______xx_x__x____x_(_xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
            {
                // Reached when the flag is set, or the position is below 0 or above the length
                // computed for the text; e.g. position 12 with a length of 10 returns two default
                // objects without parsing anything.
                ___xxx___xx__xx___x__xx_ = new();
                _______x_xx_x_x_x_x____x = new();
                return;
            }

            // The last argument is the inverse of the same flag that later chooses between the
            // single-block path and the merged path.
            var blocks = ___x__x_x____x_x_xx___x_(_xxx___xxxxx_x_x_xxxx_x, false, false, !_xxx___xxxxx_x_x_xxxx_x._xx___xxx_x_xxxx_x__xx__);

            //OnlyLastLine
            __x__x___x_xxxxx_xxx__x_ lastLineInfo;
            if (__x__xxx__xxx__x__x_x_xx._xx_x_x__xxx_x___xxx_x__._x__xxxxxx_x___x____x___(_xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_, _xxx___xxxxx_x_x_xxxx_x._x__xxxxx_xxxxxxx_xx))
            {
                // Preset so the outs are still assigned if the callback never runs; the lambda
                // overwrites these captured locals.
                ____x__x__xxx___xx_xx_xx style = new();
                _x_x__xx_xx_x__x_x_x__ character = new();
                // The callback calls this same method on the organizer's nested object and its own
                // range, and returns default because only the captured style and character matter.
                __x__x_xxxxxx_xxx_x_x__x(_xxx___xxxxx_x_x_xxxx_x, out lastLineInfo, organizer => {
                    organizer._xxx_xx_x_x__x_xx_x_x___._x___xxx_x_x_x__xxxxxxx_(organizer._x_x__xxxxxxx_x__xx__x__, out style, out character);
                    return default;
                }, false);
                ___xxx___xx__xx___x__xx_ = style;
                _______x_xx_x_x_x_x____x = character;
                return;
            }

            //CodeBlock
            if (__x__xxx__xxx__x__x_x_xx._xxx_x___x____xxx_x___xx(_xxx___xxxxx_x_x_xxxx_x))
            {
                // The table is built from the whole text and the info computed for it, so its
                // coordinates refer to the entire text rather than to the range.
                var table = new __x_x_x_x_x__x_x___xx(_xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx, __x__xxx__xxx__x__x_x_xx, __x__xxx__xxx__x__x_x_xx.__xxxxx______x_xxxx_____(_xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx));
                // Turns the range's position and its second value into start and end rows and
                // columns.
                __x__xxx__xxx__x__x_x_xx.______x__xx_x__xx_x___x_(_xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_, _xxx___xxxxx_x_x_xxxx_x._x__xxxxx_xxxxxxx_xx, out var startRow, out var startColumn, out var endRow, out var endColumn);
                var cells = new List<string>();
                // Rows go from startRow - 1 to endRow - 1, and columns go from startColumn to
                // endColumn inclusive; e.g. startRow 2, endRow 3 and columns 0 to 1 visit rows 1
                // and 2, giving four cells in row-major order.
                for (int row = startRow - 1; row < endRow; row++)
                {
                    for (int column = startColumn; column <= endColumn; column++)
                    {
                        var cell = table.___x___x_x_x_x__xxx_xxx_(row, column);
                        var text = _x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(cell, null);
                        cells.Add(text);
                    }
                }
                ____x__x__xxx___xx_xx_xx style = new();
                _x_x__xx_xx_x__x_x_x__ character = new();
                // The cell texts are joined into a new text and handed on with false, so the
                // formatting read in the callback comes from that joined text and not from the
                // original blocks.
                ___x_xxx____xx______xx__.__xxx__x__xx_x__x__x(string.Join(_xxx____x__xx_xx__xx_x__("=", "CÀ\u001D\u0016½R\""), cells), false, organizer =>
                {
                    organizer._xxx_xx_x_x__x_xx_x_x___._x___xxx_x_x_x__xxxxxxx_(organizer._x_x__xxxxxxx_x__xx__x__, out style, out character);
                });
                ___xxx___xx__xx___x__xx_ = style;
                _______x_xx_x_x_x_x____x = character;
                return;
            }

            if (!_xxx___xxxxx_x_x_xxxx_x._xx___xxx_x_xxxx_x__xx__)
            {
                // With the flag clear, only the first block counts, and its first character that
                // has the line-start flag becomes the character result.
                var firstLineStart = blocks[0].
                    _____xxxx_x_xxx_______.FirstOrDefault(c => c._x____x_xx__x__xxxx);
                // A first block without any line-start character throws instead of returning empty
                // results.
                if (firstLineStart == null)
                    throw new Exception(_xxx____x__xx_xx__xx_x__("", "õáÖ`\u009E¼&"));

                // When the check passes, the info is recomputed from the whole text and its value
                // is copied into the same style field that the alignment argument of
                // _xxxxx__x_x_xx___x_x_xx writes.
                if (_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(blocks[0]._xxxx_x_x_xxxxxx_x___x_x))
                {
                    var info = __x__xxx__xxx__x__x_x_xx.__xxxxx______x_xxxx_____(
                        _xxx___xxxxx_x_x_xxxx_x._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx);

                    blocks[0].___x___xx___xx___xx.
                        _x__x_xxx__x_x_____x_x__ = info.__xxxx_______x_xx_xxx__;
                }

                ___xxx___xx__xx___x__xx_ = blocks[0].___x___xx___xx___xx;
                _______x_xx_x_x_x_x____x = firstLineStart;
                return;
            }

            // With the flag set, the blocks are merged, and each merged block adds its style and
            // all of its characters.
            var merged =
                _x__x____x___xxx_xx_xxx(blocks, false);

            var styles = new List<____x__x__xxx___xx_xx_xx>();
            var characters = new List<_x_x__xx_xx_x__x_x_x__>();
            foreach (var block in merged)
            {
                // This is the same adjustment as on the single-block path, but the info is
                // computed from the block's own value rather than from the whole text.
                if (_x_____x___xx____x__xxxx.__x_____x__x_x_xxxx_x_xx(block._xxxx_x_x_xxxxxx_x___x_x))
                {
                    var info = __x__xxx__xxx__x__x_x_xx.__xxxxx______x_xxxx_____(
                        block._xxxx_x_x_xxxxxx_x___x_x);

                    block.___x___xx___xx___xx._x__x_xxx__x_x_____x_x__ = info.__xxxx_______x_xx_xxx__;
                }
                styles.Add(block.___x___xx___xx___xx);
                characters.AddRange(block._____xxxx_x_xxx_______);
            }
            
            // The character list holds every character of every merged block, not only line
            // starts, before it is reduced to one result.
            ___xxx___xx__xx___x__xx_ = __x_x_xxx_x_xx_xxx_x__(styles);
            _______x_xx_x_x_x_x____x = ____x_xxx__x__x_xx_xxx(characters);
        }


        /// <summary>
        /// Concatenates the text of the blocks found for the range; a null block list gives an
        /// empty string.
        /// </summary>
        public string ____x_xx___x_xx__xx_(__x__x___x_xxxxx_xxx__x_ ___x_xxxx_____xxxxx_x_, bool __xx_x__x__x___xx__x_x_x)
        {
            var builder = new StringBuilder();
            var blocks = ___x___xxxxx_xx_x_x__xx_(___x_xxxx_____xxxxx_x_);
            if (blocks != null)
                foreach (var block in blocks)
                {
                    builder.Append(block.__x__x_xxx___x_x__x__x__(false, false));
                    // A separator follows every block, the last one included, but only when there
                    // are at least two blocks, and the boolean picks which separator is used; e.g.
                    // three blocks give block, separator, block, separator, block, separator.
                    if (blocks.Count > 1)
                        if (__xx_x__x__x___xx__x_x_x)
                            builder.Append(_xxx____x__xx_xx__xx_x__("á", "rËäÈ"));
                        else
                            builder.Append(_xxx____x__xx_xx__xx_x__("Z", "'\u0002nâËà?]b(¸8"));

                }

            return builder.ToString();
        }



        /// <summary>
        /// Forwards every optional argument unchanged, then passes the rebuilt text and its target
        /// on together so that both come from the same edit.
        /// </summary>
        internal void _x___x_x__x_x_xx__x__xx(__x__x___x_xxxxx_xxx__x_ _x_xxx__x_xx_xx_x__xxxxx, ___xxx_xx_x_______x_xxxx? __xx__x_xxx_xx__x_xxxx_ = null, __x_____________xxxxxxx_? _x__xx_xxxxx___x__x___ = null, ____x_xxxxxx___x__xxxx? _x_x_xxx_xxx_xxxx_x___xx = null, int? ___xxxx_xxx_xx__x__x_xxx = null, int? __x____x_x_xxxxx____x_x_ = null, string _xx__x_xx__x__xx_x_xx = null, string _xx_xx_____xxx___x_xx__x = null, SkiaSharp.SKColor? __xx_x_x_x__xx_x______xx = null, SkiaSharp.SKColor? _xx_x_x__xxxx_xx___xx_ = null, bool? __xx__x_x_xx__xx_x_x_x = null)
        {
            var text = _xxxxx__x_x_xx___x_x_xx(_x_xxx__x_xx_xx_x__xxxxx, out var target, __xx__x_xxx_xx__x_xxxx_,
                _x__xx_xxxxx___x__x___, _x_x_xxx_xxx_xxxx_x___xx, ___xxxx_xxx_xx__x__x_xxx, __x____x_x_xxxxx____x_x_, _xx__x_xx__x__xx_x_xx,
                _xx_xx_____xxx___x_xx__x, __xx_x_x_x__xx_x______xx, _xx_x_x__xxxx_xx___xx_, __xx__x_x_xx__xx_x_x_x);

            __xx_xxxxx______xx_x_(text, target);
        }

        /// <summary>
        /// A null argument leaves its setting untouched, and only supplied values are written; the
        /// result is the rebuilt text, with target set by the rebuild or by the delegated
        /// organizer.
        /// </summary>
        string _xxxxx__x_x_xx___x_x_xx(__x__x___x_xxxxx_xxx__x_ source, out __x__x___x_xxxxx_xxx__x_ target, ___xxx_xx_x_______x_xxxx? rule = null,
            __x_____________xxxxxxx_? blockType = null, ____x_xxxxxx___x__xxxx? alignment = null, int? firstNumber = null,
            int? secondNumber = null, string firstText = null, string secondText = null, SkiaSharp.SKColor? firstColor = null,
            SkiaSharp.SKColor? secondColor = null, bool? ruleOption = null)
        {
            // When this check holds, the nested organizer performs the edit, and its text and
            // changed flag are wrapped into the result.
            if (_x_____x___xx____x__xxxx._x__xxxxxx_x___x____x___(source._xx_x_xx____xx_____x__x_, source._x__xxxxx_xxxxxxx_xx))
                return __x__x_xxxxxx_xxx_x_x__x(source, out target, organizer =>
                {
                    var text = organizer._xxx_xx_x_x__x_xx_x_x___._xxxxx__x_x_xx___x_x_xx(
                        organizer._x_x__xxxxxxx_x__xx__x__, out var changed, rule,
                        blockType, alignment, firstNumber, secondNumber, firstText,
                        secondText, firstColor, secondColor);

                    return new()
                    {
                        _xxx_xx_xxxxx_xxxx_x_x__ = text,
                        _x_xxx__xxx__xx__x____xx = changed,
                    };
                }, false);

            var blocks = ___x__x_x____x_x_xx___x_(source, false, false, false);
            Dictionary<___xxx_xx_x_______x_xxxx, bool> ruleStates = new();
            // Rule states are computed only when a rule is given, from blocks merged by the
            // inverse range flag plus ruleOption; otherwise the dictionary stays empty.
            if (rule != null)
                ruleStates =
                    ________xx_xx_x___xx___x
                    (_x__x____x___xxx_xx_xxx(blocks, !source._xx___xxx_x_xxxx_x__xx__), source, ruleOption);

            // Counts line-start characters across all blocks and limits editing to the first three
            // lines.
            int lineCount = 0;
            foreach (var block in blocks)
            {
                // True only when both the range flag and the block's flag are set; it suppresses
                // the first switch and the editing of line-start characters.
                var skipStyle = source._xx___xxx_x_xxxx_x__xx__ && block._x_x_xxx_x__xx__x_x____x;
                // Block settings apply to a flagged block, or to any block reached after one or
                // two line starts have been counted; e.g. a block reached with lineCount 2 is
                // styled.
                if (block._x___xxx___xx_x__xx_xx_ || lineCount > 0 && lineCount < 3)
                {
                    if (blockType != null)
                    {
                        // Giving a block type discards all earlier style settings of the block,
                        // even when skipStyle is set.
                        block.___x___xx___xx___xx = new();

                        if (!skipStyle && blockType != null)
                            switch (blockType)
                            {
                                case __x_____________xxxxxxx_.H1:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x.____x_xxxx__x_xx_____x;
                                    break;
                                case __x_____________xxxxxxx_.H2:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x._xxxxx_x__xx_x_x__x__xx_;
                                    break;
                                case __x_____________xxxxxxx_.H3:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x.___xx_xxx___xxx____x_x__;
                                    break;
                                case __x_____________xxxxxxx_.H4:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x._______xxx_x_x_x_x_x__x;
                                    break;
                                case __x_____________xxxxxxx_.H5:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x.__x_xxxx______x_____x__;
                                    break;
                                case __x_____________xxxxxxx_.H6:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x.__xxx_xxx_xx__x__x_xxx_;
                                    break;
                                // BulletTodoOrDone and BulletTodo store the same value.
                                case __x_____________xxxxxxx_.BulletTodoOrDone:
                                    block.___x___xx___xx___xx.__x____xx___xxx____xxx =
                                        _x___x_____x__xxx__xx_._xxxx_xx_xxxxx_x_____x__;
                                    break;
                                case __x_____________xxxxxxx_.BulletTodo:
                                    block.___x___xx___xx___xx.__x____xx___xxx____xxx =
                                        _x___x_____x__xxx__xx_._xxxx_xx_xxxxx_x_____x__;
                                    break;
                                case __x_____________xxxxxxx_.BulletDone:
                                    block.___x___xx___xx___xx.__x____xx___xxx____xxx =
                                        _x___x_____x__xxx__xx_.___x__x_x____xx_xxxx__xx;
                                    break;
                                case __x_____________xxxxxxx_.BulletUnordered:
                                    block.___x___xx___xx___xx._xxxxx__xx_x__xxx__x_xx =
                                        true;
                                    break;
                                case __x_____________xxxxxxx_.BulletOrdered:
                                    block.___x___xx___xx___xx._x_x__xxx__x_x__x__x_xx =
                                        1;
                                    break;
                            }

                        // This switch also runs when skipStyle is set, so Normal and Code still
                        // take effect.
                        if (blockType != null)
                            switch (blockType)
                            {
                                case __x_____________xxxxxxx_.Normal:
                                    block.___x___xx___xx___xx._xxxx___x_x____xx__x_xx =
                                        _x_xx____x__x_x_____xx_x.__x_xx_x_xxxx___x_x_xx_x;
                                    break;
                                case __x_____________xxxxxxx_.Code:
                                    block.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__ =
                                        true;
                                    break;
                            }
                    }

                    // Alignment and the two numbers are applied whether or not a block type is
                    // given.
                    if (alignment != null)
                        block.___x___xx___xx___xx._x__x_xxx__x_x_____x_x__ =
                            alignment.Value;

                    if (firstNumber != null)
                        block.___x___xx___xx___xx._x__xx_xx_x_xx_xx__x_xxx =
                            (int)firstNumber;

                    if (secondNumber != null)
                        block.___x___xx___xx___xx.___x_x__x_______x_x__xx =
                            (int)secondNumber;
                }


                // Spaces at either end are excluded, while a character with no value counts as
                // non-space; a block made only of spaces gets no character edits and does not
                // advance lineCount.
                var first = block._____xxxx_x_xxx_______.FirstOrDefault(c => c.__xx__xxxxxx_xxxx_x_x_ != ' ');

                if (first != null)
                {
                    var last = block._____xxxx_x_xxx_______.LastOrDefault(c => c.__xx__xxxxxx_xxxx_x_x_ != ' ');

                    // Both the first and the last non-space character fall inside the edited index
                    // range.
                    var firstIndex = block._____xxxx_x_xxx_______.IndexOf(first);
                    var lastIndex = block._____xxxx_x_xxx_______.IndexOf(last);

                    for (var i = firstIndex; i <= lastIndex; i++)
                    {
                        var character = block._____xxxx_x_xxx_______[i];

                        // Each line start raises the count, but with skipStyle set that character
                        // itself is not edited.
                        if (character._x____x_xx__x__xxxx)
                        {
                            lineCount += 1;

                            if (skipStyle) continue; //Ist schon gemacht worden
                        }

                        // Characters before the first line start, and every character of a code
                        // block (including one just given the Code type), stay unchanged while the
                        // count still advances.
                        if (lineCount != 0 && !block.___x___xx___xx___xx.__xxx_x__x___xx__xxx_x__)
                        {
                            //CodeRules
                            if (rule != null)
                                if (rule != null)
                                    switch (rule)
                                    {
                                        case ___xxx_xx_x_______x_xxxx._x__xx__xxxx_xxx__x_x:
                                            // Toggling rules write the inverse of the stored
                                            // state, and an absent entry counts as false; with no
                                            // entry the attribute is switched on, and with a true
                                            // entry it is switched off.
                                            character.___x____xxxxx_xx__xx_x_ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._x__xx__xxxx_xxx__x_x) ? ruleStates[___xxx_xx_x_______x_xxxx._x__xx__xxxx_xxx__x_x] : false);
                                            break;
                                        case ___xxx_xx_x_______x_xxxx._xxx____x___xxx____xxx_:
                                            character._xxx_xx___x_xxx__x_x = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._xxx____x___xxx____xxx_) ? ruleStates[___xxx_xx_x_______x_xxxx._xxx____x___xxx____xxx_] : false);
                                            break;
                                        case ___xxx_xx_x_______x_xxxx.__x_x___xxx_xx_x_x__xx_:
                                            character._x_xxx_xx__xx__x_xxx_xx_ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx.__x_x___xxx_xx_x_x__xx_) ? ruleStates[___xxx_xx_x_______x_xxxx.__x_x___xxx_xx_x_x__xx_] : false);
                                            break;
                                        case ___xxx_xx_x_______x_xxxx._xxx___xx_xxxx_xx__x__x:
                                            character._x_xxx____x_x_xxx___x__ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._xxx___xx_xxxx_xx__x__x) ? ruleStates[___xxx_xx_x_______x_xxxx._xxx___xx_xxxx_xx__x__x] : false);
                                            break;
                                        case ___xxx_xx_x_______x_xxxx._x_xx__xx_xx___xxx_____:
                                            // A false or absent state clears
                                            // ____x___x___________x__x, while a true state sets it
                                            // only on characters with a value that pass the
                                            // character check.
                                            if (!(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._x_xx__xx_xx___xxx_____) ? ruleStates[___xxx_xx_x_______x_xxxx._x_xx__xx_xx___xxx_____] : false))
                                                character.____x___x___________x__x = false;
                                            else if (character.__xx__xxxxxx_xxxx_x_x_ != null && _x_x_x__xxxx_xx__x_x____._x_x___xx_x_x___xx_xxx_x((char)character.__xx__xxxxxx_xxxx_x_x_))
                                                character.____x___x___________x__x = true;
                                            // The backtick delimiter is computed only while the
                                            // state is false; otherwise it is reset to null.
                                            character._x___xx_x___x__xxxx_xx__ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._x_xx__xx_xx___xxx_____) ? ruleStates[___xxx_xx_x_______x_xxxx._x_xx__xx_xx___xxx_____] : false) ? _xxx_x_x_x______xx_xx___(character, block) : null;
                                            break;
                                        case ___xxx_xx_x_______x_xxxx._x_xx_xx_x_xxx_xx__x_xx_:
                                            character.__x__x_x_xx_x___xx__x__ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx._x_xx_xx_x_xxx_xx__x_xx_) ? ruleStates[___xxx_xx_x_______x_xxxx._x_xx_xx_x_xxx_xx__x_xx_] : false);
                                            // These two rules exclude each other: switching one on
                                            // clears the other, and switching it off leaves the
                                            // other as it was.
                                            character.___xx__x_xxx__x_xxxx_ = !character.__x__x_x_xx_x___xx__x__ && character.___xx__x_xxx__x_xxxx_;
                                            break;
                                        case ___xxx_xx_x_______x_xxxx.__xxx_xx_x_____x_:
                                            character.___xx__x_xxx__x_xxxx_ = !(ruleStates.ContainsKey(___xxx_xx_x_______x_xxxx.__xxx_xx_x_____x_) ? ruleStates[___xxx_xx_x_______x_xxxx.__xxx_xx_x_____x_] : false);
                                            character.__x__x_x_xx_x___xx__x__ = !character.___xx__x_xxx__x_xxxx_ && character.__x__x_x_xx_x___xx__x__;
                                            break;
                                        // Switches off all six attributes and drops the delimiter,
                                        // whatever ruleStates holds.
                                        case ___xxx_xx_x_______x_xxxx.__xxxx_x_x_x__x_xxxx:
                                            character.___x____xxxxx_xx__xx_x_ = false;
                                            character._xxx_xx___x_xxx__x_x = false;
                                            character._x_xxx_xx__xx__x_xxx_xx_ = false;
                                            character._x_xxx____x_x_xxx___x__ = false;
                                            character.__x__x_x_xx_x___xx__x__ = false;
                                            character.___xx__x_xxx__x_xxxx_ = false;
                                            character._x___xx_x___x__xxxx_xx__ = null;
                                            break;
                                    }

                            // A null text means no change, an empty string clears the value to
                            // null, and any other text is stored.
                            if (firstText != null)
                                character.__x____xx_x_xx_x__xxxx =
                                    firstText == "" ? null : firstText;

                            if (secondText != null)
                                character._x_xxx__xx__x____x__xxxx =
                                    secondText == "" ? null : secondText;


                            // A color is written only when one is supplied; this method cannot
                            // clear a color.
                            if (firstColor != null)
                                character._x_x_x___x__x_x_xxx_x = (SkiaSharp.SKColor)firstColor;

                            if (secondColor != null)
                                character.__x__xxxxxx__x_xxx_xx___ =
                                    (SkiaSharp.SKColor)secondColor;



                            // Ends character editing once the count reaches 3; a line start
                            // skipped because of skipStyle never reaches this check.
                            if (lineCount == 3) //Letzte Einstellung?
                                break;
                        }
                    }

                    // Also ends the block loop, so later blocks are neither styled nor edited;
                    // this check also stops code blocks, whose characters never reach the inner
                    // break.
                    if (lineCount == 3) //Letzte Einstellung?
                        break;
                }


            }
            // The edited blocks are turned back into text parts, which also sets target, and those
            // parts are joined with a separator.
            return string.Join(_xxx____x__xx_xx__xx_x__("\u0010", "XN8;ösÀ\u001DÇ\u0007"),
                _x____xx__xxxx_xxxxx_x_(blocks, out target));
        }

        /// <summary>
        /// Returns the previous character's delimiter if it has one; otherwise returns one backtick
        /// more than the longest backtick run in the block's first lines.
        /// </summary>
        string _xxx_x_x_x______xx_xx___(_x_x__xx_xx_x__x_x_x__ character, __x_x_xxxxx_xxx___xx__xx block)
        {
            var characters = block._____xxxx_x_xxx_______;
            var index = characters.IndexOf(character);

            //Try the previous element
            if (index > 0)
            {
                // Reusing the neighbour's delimiter lets consecutive characters edited in order
                // share a single delimiter.
                if (characters[index - 1]._x___xx_x___x__xxxx_xx__ != null)
                    return characters[index - 1]._x___xx_x___x__xxxx_xx__;
            }

            // The scan starts again from the beginning of the block and counts line starts the
            // same way as the editing loop.
            var lineCount = 0;
            var run = 0;
            var maxRun = 0;

            foreach (var c in characters)
            {
                if (c._x____x_xx__x__xxxx) //Count current line
                    lineCount++;

                // Backticks before the first line start are ignored, and any character other than
                // a backtick resets the current run.
                if (lineCount != 0)
                {
                    if (c.__xx__xxxxxx_xxxx_x_x_ == '`')
                    {
                        run++;

                        if (run > maxRun)
                            maxRun = run;
                    }
                    else
                        run = 0;

                    // Stops at the third line start, matching the three-line limit of the editing
                    // loop.
                    if (lineCount == 3)
                        break;
                }
            }
            // E.g. a text containing "``" and later "`" has runs of 2 and 1, so three backticks
            // are returned; a text without backticks gives one backtick.
            return new string('`', maxRun + 1);
        }
    }
}
