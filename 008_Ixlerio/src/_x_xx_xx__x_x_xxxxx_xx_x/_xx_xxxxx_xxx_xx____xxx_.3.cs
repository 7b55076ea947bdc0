/*
 * Reads and updates formatting over a RemarkRange. ______xx___xxxx_xx_x reports one format and one
 * character for a range, by one of four paths: delegating to a nested organizer, reading table
 * cells, using the first block's marker, or merging over the selected blocks.
 * ___x__x___xxx_x_xxxx__x_ concatenates block text with separators. __x__xx_xxx_x_x__xx_____ has
 * _xxx____x_xx____xx_xx_x apply optional block and character options, then passes the rebuilt text
 * and new target to _xxxx___xx_xxxx_xx__. _xxxxxxxxx___xxxx_____xx builds a backtick string longer
 * than any backtick run it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.______xxxx_xx__xx_x____;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xx_xxxxx_xxx_xx____xxx_
    {
        /// <summary>
        /// Both outputs are always assigned: on the early guard, on each delegating path, and
        /// otherwise from the first block or from merged values over the selected blocks.
        /// </summary>
        public void ______xx___xxxx_xx_x(RemarkRange _x__x__xxxx___x_xxx__x, out _xxxx__xxx_xxx___x_xxx_x ____x__xxx_x_xx__xx_xx_, out _x__x_xx__x_xx_x_x__xxx _x__x__xxxxx__x_x___x_)
        {
            // The guard fires when the item index is negative, when it is above the value
            // ____x_xx__x__xx_xxxx_xxx returns for the range's item, or when the
            // _xx__x__xx_x_xxxxxxx__xx flag is set. In each case the outputs are a new empty
            // format and a character built from a null char and false.
            if (_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ < 0 || _x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x._xx_xx_xx_xx_xx_x__x_ > ___x_xxx__x_x______xxxxx.____x_xx__x__xx_xxxx_xxx(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x.__xx____xx______x__x____) || _x__x__xxxx___x_xxx__x._xx__x__xx_x_xxxxxxx__xx)
            {
                ____x__xxx_x_xx__xx_xx_ = new _xxxx__xxx_xxx___x_xxx_x();
                _x__x__xxxxx__x_x___x_ = new _x__x_xx__x_xx_x_x__xxx(default(char?), default(bool));
                return;
            }

            // The fourth argument is the negation of the range's _xx___xxxxx_x__xxxx_ flag. These
            // blocks feed both the single-block path and the merged path below.
            List<___xxx___x_xxxx_____x___> blocks = ___xxxxxx____x__x_xxxxx(_x__x__xxxx___x_xxx__x, false, false, !_x__x__xxxx___x_xxx__x._xx___xxxxx_x__xxxx_);

            // When this test on the item and the second range field passes, the nested organizer
            // answers the query. The lambda writes the captured locals through out parameters and
            // returns a default result. If it runs more than once, the last call's values win. If
            // it never runs, the defaults from the next two lines are returned.
            if (_x__xx__xx___xxx_xxx___x._______x_____x_xx_xxx_x_._x___xx___xx_x_xxxxxx_(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x, _x__x__xxxx___x_xxx__x._xx_x_xx___xxxx__xxxxx__))
            {
                _xxxx__xxx_xxx___x_xxx_x format = new _xxxx__xxx_xxx___x_xxx_x();
                _x__x_xx__x_xx_x_x__xxx character = new _x__x_xx__x_xx_x_x__xxx(default(char?), default(bool));
                RemarkRange target;
                _xxx_x_x_x___x_xx__xx__(_x__x__xxxx___x_xxx__x, out target, organizer =>
                {
                    organizer._xx_x______x_____xx__.______xx___xxxx_xx_x(organizer._x___x_____x_____xxx_xx_, out format, out character);
                    return default(_xxx_xxxxx_x__xx____xx_x);
                }, false);

                ____x__xxx_x_xx__xx_xx_ = format;
                _x__x__xxxxx__x_x___x_ = character;
                return;
            }
            else if (_x__xx__xx___xxx_xxx___x._xxxxxxxxx_xx________xxx(_x__x__xxxx___x_xxx__x))
            {
                // The last argument passed is false. The table is built from the range's item and
                // from the value _xx_x_xx__x__xxxxx__x__x looks up for that item.
                var table = new __x_xx___x_x__x_x_xxxxxx(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x.__xx____xx______x__x____, _x__xx__xx___xxx_xxx___x, _x__xx__xx___xxx_xxx___x._xx_x_xx__x__xxxxx__x__x(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x.__xx____xx______x__x____), false);
                // Turns the range's item and second field into an inclusive block of rows and
                // columns.
                _x__xx__xx___xxx_xxx___x.___x_x___x_x____xxx___x(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x, _x__x__xxxx___x_xxx__x._xx_x_xx___xxxx__xxxxx__, out int firstRow, out int firstColumn, out int lastRow, out int lastColumn);

                List<string> cells = new List<string>();
                // Rows run from firstRow - 1 up to but not including lastRow, while columns run
                // from firstColumn through lastColumn inclusive. For example, firstRow 1 and
                // lastRow 2 visit rows 0 and 1.
                for (int row = firstRow - 1; row < lastRow; row++)
                {
                    for (int column = firstColumn; column <= lastColumn; column++)
                    {
                        // Each cell's text comes from __xxx_x____x_xxx_x___x with a null second
                        // argument. Cells are collected row by row, left to right.
                        string cellText = _xxx_____xx____x____x_x.__xxx_x____x_xxx_x___x(table.__xxxx___x_x_x___x__xxx_(row, column), null);
                        cells.Add(cellText);
                    }
                }

                _xxxx__xxx_xxx___x_xxx_x format = new _xxxx__xxx_xxx___x_xxx_x();
                _x__x_xx__x_xx_x_x__xxx character = new _x__x_xx__x_xx_x_x__xxx(default(char?), default(bool));

                // The cell texts are joined with the separator returned by
                // ___x_x_x_xx_xx_x__xx____. The callback reads format and character from the
                // organizer the same way the nested path does, so its last invocation decides both
                // outputs.
                _xxxx_x__xx____x__x__x__._xx__xx_x_xx_x_xx_xxx(string.Join(___x_x_x_xx_xx_x__xx____("\\", ""), cells), false, organizer =>
                {
                    organizer._xx_x______x_____xx__.______xx___xxxx_xx_x(organizer._x___x_____x_____xxx_xx_, out format, out character);
                });

                ____x__xxx_x_xx__xx_xx_ = format;
                _x__x__xxxxx__x_x___x_ = character;
                return;
            }


            // With the flag false, only the first block is consulted. The reported character is
            // the first marker character, not the character at the caret.
            if (!_x__x__xxxx___x_xxx__x._xx___xxxxx_x__xxxx_)
            {

                // Selects the first character whose _xxx__x_x_x_x__xxx_____ flag is set.
                _x__x_xx__x_xx_x_x__xxx marker = blocks[0]._x__xx__x__x_xxx_x____x_.FirstOrDefault(candidate =>
                {
                    return candidate._xxx__x_x_x_x__xxx_____;
                });

                // A first block with no such marker cannot answer this path, so an exception is
                // raised.
                if (marker == null)
                {
                    throw new Exception(___x_x_x_xx_xx_x__xx____(">ååüöÔ\u0087ÈÜÒ§ê²\u00AD\u00AD\u0095\u0082\u0086Ûlh{}|R\r]Ub/?%3\u0004\u0018\u0007\u001Få¨ûóåÐ\u008BÞÐ®¢î¢´\u008A\u0086\u0094ØgbzauMM\u0011^P4 5/\u0016\0\u001E\u0010^öøòîÄ\u0086", "ÜììÆ\u008Eä\u009EnÚ"));
                }

                // When the block's _x____xxx_____xx__x_xxx passes this test, the format field is
                // filled from the item that _xx_x_xx__x__xxxxx__x__x looks up for the range's
                // item. This writes into the block's own format before it is returned.
                if (___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(blocks[0]._x____xxx_____xx__x_xxx))
                {
                    _xxx_____xxxx_____xxxx_x item = _x__xx__xx___xxx_xxx___x._xx_x_xx__x__xxxxx__x__x(_x__x__xxxx___x_xxx__x._xx___xxxx__x_______x_x.__xx____xx______x__x____);
                    blocks[0].__x__x_x____xxxx_x__x__._xx__x__xxx____x__x___x_ = item.___x_x__x__xxx_xxxx_x_xx;
                }

                ____x__xxx_x_xx__xx_xx_ = blocks[0].__x__x_x____xxxx_x__x__;
                _x__x__xxxxx__x_x___x_ = marker;
                return;
            }

            // With the flag set, formats come from every selected block and characters from all of
            // their characters, and these are reduced to one result each.
            List<___xxx___x_xxxx_____x___> selectedBlocks = ___x__x__x_xx__x_x_x_(blocks, false);

            var formats = new List<_xxxx__xxx_xxx___x_xxx_x>();
            var characters = new List<_x__x_xx__x_xx_x_x__xxx>();
            foreach (___xxx___x_xxxx_____x___ block in selectedBlocks)
            {
                // Same field fill as the single-block path, except the lookup key is each block's
                // own _x____xxx_____xx__x_xxx.
                if (___x_xxx__x_x______xxxxx._x__xxxxx_x__xx_xxx(block._x____xxx_____xx__x_xxx))
                {
                    _xxx_____xxxx_____xxxx_x item = _x__xx__xx___xxx_xxx___x._xx_x_xx__x__xxxxx__x__x(block._x____xxx_____xx__x_xxx);
                    block.__x__x_x____xxxx_x__x__._xx__x__xxx____x__x___x_ = item.___x_x__x__xxx_xxxx_x_xx;
                }

                formats.Add(block.__x__x_x____xxxx_x__x__);
                characters.AddRange(block._x__xx__x__x_xxx_x____x_);
            }

            // The two helpers combine the per-block formats and the pooled characters into the
            // reported pair.
            ____x__xxx_x_xx__xx_xx_ = _x____x_xx__xxxx__xxx__x(formats);
            _x__x__xxxxx__x_x___x_ = _xxxxx___xxx__x___x__x_x(characters);
        }

        /// <summary>
        /// Returns an empty string when _x_xxxx__x_x_x___xx_xx_x yields null.
        /// </summary>
        public string ___x__x___xxx_x_xxxx__x_(RemarkRange _xx_xx__x_x_x_x____xxxx, bool _x____xxxxxxxx____xx__xx)
        {
            var builder = new System.Text.StringBuilder();
            List<___xxx___x_xxxx_____x___> blocks = _x_xxxx__x_x_x___xx_xx_x(_xx_xx__x_x_x_x____xxxx);

            if (blocks != null)
            {
                foreach (var block in blocks)
                {
                    // Each block's text is taken with two false arguments.
                    builder.Append(block.__xx_x__x_x_xx_xxxxx__(false, false));

                    // With more than one block, a separator follows every block, the last one
                    // included. Three blocks A, B, C give A s B s C s. A single block gets no
                    // separator.
                    if (blocks.Count > 1)
                    {
                        // The bool parameter chooses between the two separator strings.
                        if (_x____xxxxxxxx____xx__xx)
                        {
                            builder.Append(___x_x_x_xx_xx_x__xx____("\u0016", ""));
                        }
                        else
                        {
                            builder.Append(___x_x_x_xx_xx_x__xx____("\u0099", "\u008DÕ[ú3Þï4yò´y"));
                        }
                    }
                }
            }

            return builder.ToString();
        }


        /// <summary>
        /// Every option defaults to null, meaning leave unchanged. The rebuilt text and new target
        /// go to _xxxx___xx_xxxx_xx__ with two null ints and false.
        /// </summary>
        internal void __x__xx_xxx_x_x__xx_____(RemarkRange __x______x___xxxx_xxxx_, __xxxx_x__x_xxxx____x___? ___x_____x___xx_xx_xxx_ = null, ___x__xx_______xx__xx_? _xx___xxx_____x_______xx = null, _x__xx__xx__xx_xx_xxxxx? _x_x_x_xxx_x__xxx____ = null, int? _xxx_______x_x_x___x_xxx = null, int? __xx__x__x__x__x_xx__xx_ = null, string ___xxxx_xx__xxx______xx = null, string _xx___xxx_x_xxxxx_x_x_ = null, SkiaSharp.SKColor? _xxxx__xxx__xx___xxxxxx = null, SkiaSharp.SKColor? _xx__xx_x_x___x_xxx__xx = null, bool? _xx_x_xxx_xxx_x_xxx__x__ = null)
        {
            // Builds the new text and works out the target range that goes with it.
            var text = _xxx____x_xx____xx_xx_x(__x______x___xxxx_xxxx_, out RemarkRange newTarget, ___x_____x___xx_xx_xxx_, _xx___xxx_____x_______xx, _x_x_x_xxx_x__xxx____, _xxx_______x_x_x___x_xxx, __xx__x__x__x__x_xx__xx_, ___xxxx_xx__xxx______xx, _xx___xxx_x_xxxxx_x_x_, _xxxx__xxx__xx___xxxxxx, _xx__xx_x_x___x_xxx__xx, _xx_x_xxx_xxx_x_xxx__x__);
            _xxxx___xx_xxxx_xx__(text, newTarget, default(int?), default(int?), false);
        }

        /// <summary>
        /// Returns the rebuilt text and sets the out range. Null options leave their properties
        /// untouched.
        /// </summary>
        private string _xxx____x_xx____xx_xx_x(RemarkRange _____x___xx_x_xxx___xxx, out RemarkRange ______x_xx___x_xx_xx_xx_, __xxxx_x__x_xxxx____x___? __x___xxxxxx___x_x_x_xx_ = null, ___x__xx_______xx__xx_? _xxx__xxxx_x__x_xxxx_x__ = null, _x__xx__xx__xx_xx_xxxxx? ______xx_xxx_xx___xxx___ = null, int? ________xxx__x_x_xxx_xxx = null, int? __x__xx____xx__x___xx__ = null, string ___x_x____xx_x_x___x_xx = null, string _xxx____x______x_xx_xx_x = null, SkiaSharp.SKColor? _xx__xx_x__xx____xx_x__x = null, SkiaSharp.SKColor? _xxx___xxxx_x_x_x__x_x = null, bool? _xx___xxxx_x_x_x_xxxxx = null)
        {

            // In the nested case the organizer's own method does the work. Its call passes every
            // option except the final bool, which falls back to its null default there.
            if (___x_xxx__x_x______xxxxx._x___xx___xx_x_xxxxxx_(_____x___xx_x_xxx___xxx._xx___xxxx__x_______x_x, _____x___xx_x_xxx___xxx._xx_x_xx___xxxx__xxxxx__))
            {
                return _xxx_x_x_x___x_xx__xx__(_____x___xx_x_xxx___xxx, out ______x_xx___x_xx_xx_xx_, organizer =>
                {
                    string text = organizer._xx_x______x_____xx__._xxx____x_xx____xx_xx_x(organizer._x___x_____x_____xxx_xx_, out RemarkRange innerTarget, __x___xxxxxx___x_x_x_xx_, _xxx__xxxx_x__x_xxxx_x__, ______xx_xxx_xx___xxx___, ________xxx__x_x_xxx_xxx, __x__xx____xx__x___xx__, ___x_x____xx_x_x___x_xx, _xxx____x______x_xx_xx_x, _xx__xx_x__xx____xx_x__x, _xxx___xxxx_x_x_x__x_x);

                    // The text and inner target are wrapped in the result object that
                    // _xxx_x_x_x___x_xx__xx__ expects back from its callback.
                    return new _xx_xxxxx_xxx_xx____xxx_._xxx_xxxxx_x__xx____xx_x()
                    {
                        _x_x_x___xx_xx___x__x_x_ = text,
                        ____xxx_xx__xx____xx__xx = innerTarget
                    };
                }, false);
            }

            // All three flags are false here, unlike the query path.
            List<___xxx___x_xxxx_____x___> blocks = ___xxxxxx____x__x_xxxxx(_____x___xx_x_xxx___xxx, false, false, false);

            // Stays empty unless a toggle option is given. A missing key is later read as not
            // applied.
            Dictionary<__xxxx_x__x_xxxx____x___, bool> currentStates = new Dictionary<__xxxx_x__x_xxxx____x___, bool>();
            if (__x___xxxxxx___x_x_x_xx_ != null)
            {
                // Current states are measured over the selected blocks, using the negated range
                // flag and the final bool option. A toggle can then flip each style relative to
                // what the selection already has.
                currentStates = _xx_x_x_x_______xx___xxx(___x__x__x_xx__x_x_x_(blocks, !_____x___xx_x_xxx___xxx._xx___xxxxx_x__xxxx_), _____x___xx_x_xxx___xxx, _xx___xxxx_x_x_x_xxxxx);
            }

            // markerCount carries across blocks. It counts marker characters from the start, and
            // styling stops once it reaches three.
            int markerCount = 0;
            foreach (___xxx___x_xxxx_____x___ block in blocks)
            {
                // Markers are skipped only when the range flag is set and the block's
                // _xxx_x__x_xx_xx_x__x___x is true.
                bool skipMarkers = _____x___xx_x_xxx___xxx._xx___xxxxx_x__xxxx_ && block._xxx_x__x_xx_xx_x__x___x;

                // && binds tighter than ||, so block options apply when the block flag is set, or
                // when one or two markers have been seen so far.
                if (block.__x___x__x_xx_xxx__x__ || markerCount > 0 && markerCount < 3)
                {
                    if (_xxx__xxxx_x__x_xxxx_x__ != null)
                    {
                        // Passing the second option replaces the block's format with a fresh one
                        // before the switches, so earlier block settings are dropped. The numeric
                        // options below then write onto this new instance.
                        block.__x__x_x____xxxx_x__x__ = new _xxxx__xxx_xxx___x_xxx_x();

                        // When skipMarkers is set, the heading, bullet and list cases are not
                        // applied.
                        if (!skipMarkers)
                        {
                            switch (_xxx__xxxx_x__x_xxxx_x__.Value)
                            {
                                case ___x__xx_______xx__xx_.H1:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____.__x__xxxxx_xxxx__xx_x__;
                                    break;

                                case ___x__xx_______xx__xx_.H2:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____.___xx_xxxxxx_x_x_x__x___;
                                    break;

                                case ___x__xx_______xx__xx_.H3:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____._xxx_x_xxxx____x_xxx_xxx;
                                    break;

                                case ___x__xx_______xx__xx_.H4:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____.__xx_xxxx_____xxxx__x_;
                                    break;

                                case ___x__xx_______xx__xx_.H5:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____._x___xxx_xx__x___xx____;
                                    break;

                                case ___x__xx_______xx__xx_.H6:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____.__x_x_xx_xxx_xxx_xxx_xx;
                                    break;

                                // BulletTodoOrDone and BulletTodo assign the same value.
                                case ___x__xx_______xx__xx_.BulletTodoOrDone:
                                    block.__x__x_x____xxxx_x__x__.___x_xxxx_x_xx_x__x_x_xx = __xxxxx__x_xxx__xxx_xxx.__x___x____x___x___xx___;
                                    break;

                                case ___x__xx_______xx__xx_.BulletTodo:
                                    block.__x__x_x____xxxx_x__x__.___x_xxxx_x_xx_x__x_x_xx = __xxxxx__x_xxx__xxx_xxx.__x___x____x___x___xx___;
                                    break;

                                case ___x__xx_______xx__xx_.BulletDone:
                                    block.__x__x_x____xxxx_x__x__.___x_xxxx_x_xx_x__x_x_xx = __xxxxx__x_xxx__xxx_xxx._xx__xx___x______x_x;
                                    break;

                                case ___x__xx_______xx__xx_.BulletUnordered:
                                    block.__x__x_x____xxxx_x__x__._x______xx__x_xx__x_x_ = true;
                                    break;

                                case ___x__xx_______xx__xx_.BulletOrdered:
                                    // An ordered list starts its numbering at 1.
                                    block.__x__x_x____xxxx_x__x__._x_____x_xx__xx_xxxx = 1;
                                    break;
                            }
                        }

                        // This repeats the enclosing null test, so it holds whenever reached.
                        // Normal and Code sit in this second switch so they still apply when
                        // skipMarkers is set.
                        if (_xxx__xxxx_x__x_xxxx_x__ is not null)
                        {
                            switch (_xxx__xxxx_x__x_xxxx_x__.Value)
                            {
                                case ___x__xx_______xx__xx_.Normal:
                                    block.__x__x_x____xxxx_x__x__._x__x___x_x__x_x__x___x_ = _x_xxxx______xxx_____._x_xxxxxx_xxxx___x____xx;
                                    break;

                                case ___x__xx_______xx__xx_.Code:
                                    // Setting this format flag also stops character styling for
                                    // the block, because the test at 290 reads it.
                                    block.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_ = true;
                                    break;
                            }
                        }
                    }

                    // Without the second option, these values are written onto the block's
                    // existing format instead of a fresh one.
                    if (______xx_xxx_xx___xxx___ != null)
                    {
                        block.__x__x_x____xxxx_x__x__._xx__x__xxx____x__x___x_ = ______xx_xxx_xx___xxx___.Value;
                    }

                    if (________xxx__x_x_xxx_xxx != null)
                    {
                        block.__x__x_x____xxxx_x__x__._x_xx_x_x_x__xxx_xxx__x = ________xxx__x_x_xxx_xxx.Value;
                    }

                    if (__x__xx____xx__x___xx__ != null)
                    {
                        block.__x__x_x____xxxx_x__x__._xxxx___xxxxxx___x_xxxx = __x__xx____xx__x___xx__.Value;
                    }
                }

                // Characters whose char value is null also count as non-space here.
                _x__x_xx__x_xx_x_x__xxx firstCharacter = block._x__xx__x__x_xxx_x____x_.FirstOrDefault(candidate =>
                {
                    return candidate.____xx___x_xx_xxx_x_x__x != ' ';
                });

                // A block that is empty or all spaces gets no character changes, but the block
                // options above were still applied.
                if (firstCharacter != null)
                {
                    _x__x_xx__x_xx_x_x__xxx lastCharacter = block._x__xx__x__x_xxx_x____x_.LastOrDefault(candidate =>
                    {
                        return candidate.____xx___x_xx_xxx_x_x__x != ' ';
                    });

                    // IndexOf returns the first matching element. The scan therefore covers the
                    // characters between the first and last non-space characters, inclusive.
                    var startIndex = block._x__xx__x__x_xxx_x____x_.IndexOf(firstCharacter);
                    var endIndex = block._x__xx__x__x_xxx_x____x_.IndexOf(lastCharacter);

                    for (int index = startIndex; index <= endIndex; index++)
                    {
                        _x__x_xx__x_xx_x_x__xxx character = block._x__xx__x__x_xxx_x____x_[index];

                        // With skipMarkers, a marker is counted but not styled.
                        if (character._xxx__x_x_x_x__xxx_____)
                        {
                            markerCount++;
                            if (skipMarkers)
                            {
                                continue;
                            }
                        }

                        // Characters are styled only after the first marker has been seen, and
                        // never in a block whose format flag was set by Code.
                        if (markerCount != 0 && !block.__x__x_x____xxxx_x__x__._x_xxx_x_x_x_xxx__x_x_x_)
                        {
                            if (__x___xxxxxx___x_x_x_xx_ != null)
                            {
                                bool isApplied;
                                // Each toggle sets its flag to the opposite of the current state.
                                // If the selection already has it, the flag is cleared on every
                                // visited character; if not, or the key is missing, it is set.
                                switch (__x___xxxxxx___x_x_x_xx_.Value)
                                {
                                    case __xxxx_x__x_xxxx____x___._xx___xx_____xx__x__xxxx:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___._xx___xx_____xx__x__xxxx) ? currentStates[__xxxx_x__x_xxxx____x___._xx___xx_____xx__x__xxxx] : false;
                                        character._xx_xxxxx________xxx__x_ = !isApplied;
                                        break;

                                    case __xxxx_x__x_xxxx____x___.____x__xxx_xxxxxx__xxxx:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___.____x__xxx_xxxxxx__xxxx) ? currentStates[__xxxx_x__x_xxxx____x___.____x__xxx_xxxxxx__xxxx] : false;
                                        character.___x______xxxxxxx_x_xxx = !isApplied;
                                        break;

                                    case __xxxx_x__x_xxxx____x___._xxxx_xx___xxx_xxxx_x__x:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___._xxxx_xx___xxx_xxxx_x__x) ? currentStates[__xxxx_x__x_xxxx____x___._xxxx_xx___xxx_xxxx_x__x] : false;
                                        character.__xxxxx___x__xxx_xxx_x__ = !isApplied;
                                        break;

                                    case __xxxx_x__x_xxxx____x___._xxx__x_x__x___xxxx_x_:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___._xxx__x_x__x___xxxx_x_) ? currentStates[__xxxx_x__x_xxxx____x___._xxx__x_x__x___xxxx_x_] : false;
                                        character._x_xx_xxx_xxx_x__xxxx__x = !isApplied;
                                        break;

                                    // If not applied, ___xx_x____xxxxx_xxx_x__ is cleared. If
                                    // applied, it is set only for characters whose char passes
                                    // ___x__xxxxx__xxxx__x_x__, and others keep their value.
                                    case __xxxx_x__x_xxxx____x___._xxxxxx_xx____x_xxx____:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___._xxxxxx_xx____x_xxx____) ? currentStates[__xxxx_x__x_xxxx____x___._xxxxxx_xx____x_xxx____] : false;

                                        if (!isApplied)
                                        {
                                            character.___xx_x____xxxxx_xxx_x__ = false;
                                        }
                                        else if (character.____xx___x_xx_xxx_x_x__x.HasValue && _xxx_____xx____x____x_x.___x__xxxxx__xxxx__x_x__(character.____xx___x_xx_xxx_x_x__x.Value))
                                        {
                                            character.___xx_x____xxxxx_xxx_x__ = true;
                                        }

                                        // The __xx___xxx_xx_xx___x_ value is dropped when the
                                        // style is applied, and otherwise taken from
                                        // _xxxxxxxxx___xxxx_____xx.
                                        character.__xx___xxx_xx_xx___x_ = isApplied ? null : _xxxxxxxxx___xxxx_____xx(character, block);
                                        break;

                                    case __xxxx_x__x_xxxx____x___.__x__xxxx___x_x_xx_xxx__:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___.__x__xxxx___x_x_xx_xxx__) ? currentStates[__xxxx_x__x_xxxx____x___.__x__xxxx___x_x_xx_xxx__] : false;
                                        character._xx___xx_x_xxxxx___x___x = !isApplied;
                                        // These two flags exclude each other: setting this one
                                        // clears the flag handled in the next case.
                                        character.______xx______xx_x__xx = !character._xx___xx_x_xxxxx___x___x && character.______xx______xx_x__xx;
                                        break;

                                    case __xxxx_x__x_xxxx____x___._xxx_x_x____xx__x_x_xx_x:
                                        isApplied = currentStates.ContainsKey(__xxxx_x__x_xxxx____x___._xxx_x_x____xx__x_x_xx_x) ? currentStates[__xxxx_x__x_xxxx____x___._xxx_x_x____xx__x_x_xx_x] : false;
                                        character.______xx______xx_x__xx = !isApplied;
                                        // The mirror rule: setting this flag clears
                                        // _xx___xx_x_xxxxx___x___x.
                                        character._xx___xx_x_xxxxx___x___x = !character.______xx______xx_x__xx && character._xx___xx_x_xxxxx___x___x;
                                        break;
                                    // Clears the six style flags and __xx___xxx_xx_xx___x_ without
                                    // checking current state. ___xx_x____xxxxx_xxx_x__ is not
                                    // touched.
                                    case __xxxx_x__x_xxxx____x___.____x_xx_xxxx______xx__x:
                                        character._xx_xxxxx________xxx__x_ = false;
                                        character.___x______xxxxxxx_x_xxx = false;
                                        character.__xxxxx___x__xxx_xxx_x__ = false;
                                        character._x_xx_xxx_xxx_x__xxxx__x = false;
                                        character._xx___xx_x_xxxxx___x___x = false;
                                        character.______xx______xx_x__xx = false;
                                        character.__xx___xxx_xx_xx___x_ = null;
                                        break;
                                }
                            }

                            if (___x_x____xx_x_x___x_xx != null)
                            {
                                // An empty string clears the value to null, and null leaves it
                                // unchanged. The next option follows the same rule.
                                character._x___x__x__xx___xxxx_ = ___x_x____xx_x_x___x_xx == "" ? null : ___x_x____xx_x_x___x_xx;
                            }

                            if (_xxx____x______x_xx_xx_x != null)
                            {
                                character._x__xxx____x___xx__x = _xxx____x______x_xx_xx_x == "" ? null : _xxx____x______x_xx_xx_x;
                            }

                            // The colour options are copied only when present.
                            if (_xx__xx_x__xx____xx_x__x.HasValue)
                            {
                                character._____x___xx____xxx_xxx = _xx__xx_x__xx____xx_x__x.Value;
                            }

                            if (_xxx___xxxx_x_x_x__x_x.HasValue)
                            {
                                character.__xxx__x__xx__x_x_x = _xxx___xxxx_x_x_x__x_x.Value;
                            }

                            // When a character is processed with the count at three, the inner
                            // loop stops.
                            if (markerCount == 3)
                            {
                                break;
                            }
                        }
                    }

                    // Leaves the block loop as well, so later blocks get no character changes.
                    if (markerCount == 3)
                    {
                        break;
                    }
                }
            }

            // Joins the block texts with the separator from the helper. __x__xx_x__x__xx_x_xxx_
            // also sets the out target.
            return string.Join(___x_x_x_xx_xx_x__xx____("\u008A", "Êr`âLe\u001Bd1Ã\u0083-\u008F"), __x__xx_x__x__xx_x_xxx_(blocks, out ______x_xx___x_xx_xx_xx_));
        }

        /// <summary>
        /// If the previous character already has a value, that value is reused. Otherwise the
        /// result is one more backtick than the longest backtick run found from the first marker
        /// through the third. A longest run of two gives three backticks, and no backticks gives
        /// one.
        /// </summary>
        private string _xxxxxxxxx___xxxx_____xx(_x__x_xx__x_xx_x_x__xxx _x__xxxxxx_xxxx_x_x___, ___xxx___x_xxxx_____x___ _xxx_x__xx_x_x__x_x_xx_x)
        {
            List<_x__x_xx__x_xx_x_x__xxx> characters = _xxx_x__xx_x_x__x_x_xx_x._x__xx__x__x_xxx_x____x_;
            var position = characters.IndexOf(_x__xxxxxx_xxxx_x_x___);

            // A position of 0, or -1 when the character is absent, skips the reuse.
            if (position > 0 && characters[position - 1].__xx___xxx_xx_xx___x_ != null)
            {
                return characters[position - 1].__xx___xxx_xx_xx___x_;
            }

            int markerCount = 0;
            int run = 0;
            int longestRun = 0;

            // The scan goes over the whole block from its start, not from the given character.
            // Characters before the first marker are ignored.
            foreach (var character in characters)
            {
                if (character._xxx__x_x_x_x__xxx_____)
                {
                    markerCount++;
                }

                if (markerCount != 0)
                {
                    if (character.____xx___x_xx_xxx_x_x__x == '`')
                    {
                        run++;

                        if (run > longestRun)
                        {
                            longestRun = run;
                        }
                    }
                    else
                    {
                        // Any non-backtick character ends the current run.
                        run = 0;
                    }

                    // The third marker ends the scan. The marker characters themselves break runs
                    // unless their char is a backtick.
                    if (markerCount == 3)
                    {
                        break;
                    }
                }
            }

            return new string('`', longestRun + 1);
        }
    }
}
