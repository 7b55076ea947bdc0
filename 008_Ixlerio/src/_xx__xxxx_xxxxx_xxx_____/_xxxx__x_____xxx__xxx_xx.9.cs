/*
 * Applies formatting commands to the current selection, either directly on one text selection or
 * cell by cell over a rectangular block when __x__x_x__xx_x_xx__x_ reports true for the selection.
 * The public commands share one shape: call ___xx_xx_x__x__xxxx___x_, then either pass a lambda to
 * _x_xxx_x_xxx_________xx_ or call ____x_x_x___xxx__xx_x__ on the field's member with the same
 * arguments. In the block path, each cell's text is parsed into a temporary organizer, the lambda
 * runs against that organizer's selection, and the first block is written back into the cell. The
 * remaining members write the block's cells into one string and forward two-integer cell
 * operations for a range's line.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using SkiaSharp;
using System;
using System.Text;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Passes SKColor.Empty in the last slot and null in every other slot after the selection;
        /// both branches pass the same arguments and differ only in whose selection is formatted.
        /// </summary>
        public void _x_x__x_x___x_xx_xxx_xx_()
        {
            // Called with false here as in the other parameterless commands; only
            // ____x_x____x__xx_xxx_xx_ passes a computed value.
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                // formatKind is null, so the first pass in _x_xxx_x_xxx_________xx_ is skipped and
                // value arrives as null, which this lambda ignores.
                _x_xxx_x_xxx_________xx_(null, (organizer, value) =>
                {
                    organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, null, null, SKColor.Empty);
                });
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, null, null, SKColor.Empty);
            }
        }

        public void _x_xx_x___x___xxx___xx__()
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(null, (organizer, value) =>
                {
                    // Same shape as the command above, but a string from the two-argument helper
                    // goes in the sixth slot after the selection; each branch passes its own
                    // argument pair to that helper.
                    organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, _________xx_x_x__x__x__x("Öàè", "¼¯"));
                });
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, _________xx_x_x__x__x__x("§±Õ", "ºų"));
            }
        }

        public void _x____x__xxxxxx_x__xxx_()
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(null, (organizer, value) =>
                {
                    // Here the helper's string goes in the seventh slot after the selection, with
                    // nulls before it.
                    organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, null, null, null, null, null, null, _________xx_x_x__x__x__x("\u001B´í\u001E\u0017çm·\u0090²Z5v!å\u00882¨}\u0081aû\u0006q\u001D\u001Bý\u001F\u009DÓð~¶î¸Ê£¹·ÞÁÆý}«0pK§ïä#T¥è{\u0082Zûë¼\u0088÷>\r|ò8/¦{", "OtTznW"));
                });
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, null, null, null, null, null, null, _________xx_x_x__x__x__x("\u0019öî£\r÷ïÏ\u001FàºÙ\u000FñbJúsûï\u0085ùgr", "ÜæĆ¸\u007FxƏı\u0085"));
            }
        }

        private void ____x_x____x__xx_xxx_xx_(MarkupType formatKind)
        {
            // The flag is true only for the two listed MarkupType values and false for every other
            // kind.
            ___xx_xx_x__x__xxxx___x_(formatKind == MarkupType.__x_x_x_x____x__x_xxxx__ || formatKind == MarkupType._xxxx___x_x___x_x_xx_);
            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                // The lambda forwards value, the single on/off state computed across the whole
                // block, so every cell ends up with the same state.
                _x_xxx_x_xxx_________xx_(formatKind, (organizer, value) =>
                {
                    organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, formatKind, null, null, null, null, null, null, null, null, value);
                });
                // Returning here skips the text-path steps below, including the call at the end
                // and setting the flag.
                return;
            }
            _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("²\u001C2N¨$ÿ", "¹\u00A0f\u0001P¡Ø©"), false);

            // With no selection and the member flag set, the format goes to a widened range: the
            // call below receives the caret position and the widened position, the format is
            // applied, then the same call is made with the selection's second position for both
            // arguments.
            if (!__x__xxx_________x__x_xx.HasSelection && __xx_xx___xx_x__xx__x_x_._x_xx___x___xx_x_xxxx_xx)
            {
                var range = __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx;
                // firstFlag and secondFlag are out results that this method does not read.
                var extendedRange = _x_xx__x_x_xxx___x_xxx__(___x_xxx___xxx_x_x___x__._x_x___xxxxx_x___x_, out var firstFlag, out var secondFlag, false);
                __xx_xx___xx_x__xx__x_x_._x___xxx______xx_x_xx__x(range, extendedRange, false);

                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, formatKind);
                __xx_xx___xx_x__xx__x_x_._x___xxx______xx_x_xx__x(__x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, false);
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, formatKind);
            }
            _________x_x_xxx________(_________xx_x_x__x__x__x("F~epZl^JR'9 2\u000C\u000E", "Ô\u001AÈOvârÀL\u0015Î"));
            ___xx__x_xx_xx__x__xx__.__x_________x_x_xxx_xx__ = true;
        }

        /// <summary>
        /// Runs against the cells of the selection's line. If formatKind is given, a first pass
        /// decides the shared state passed to apply; a second pass rewrites each qualifying cell.
        /// </summary>
        private void _x_xxx_x_xxx_________xx_(MarkupType? formatKind, Action<IIxlerioOrganizer, bool?> apply)
        {
            // Bounds come from the selection's two positions, so the block is the same whichever
            // end the selection started from.
            __xx_xx___xx_x__xx__x_x_.__x_xx__xx__x__x___xxx_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, out var minCol, out var minRow, out var maxCol, out var maxRow);
            var sheetIndex = __x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line;

            Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_(__xx_xx___xx_x__xx__x_x_, __xx__x_xxxxx__x__xx__, sheetIndex,
                cells =>
                {
                    bool? result = null;
                    if (formatKind != null)
                    {
                        // Columns run from minCol - 1 to maxCol - 1 inclusive, rows from minRow to
                        // maxRow inclusive; for minCol 2, maxCol 4 the columns visited are 1, 2
                        // and 3.
                        for (int col = minCol - 1; col < maxCol; col++)
                        {
                            for (int row = minRow; row <= maxRow; row++)
                            {
                                string text = MarkdownLineParser._xxxxxx_x__xx__xxx__x_x_(cells._x__x_xx_x_xx____xx_(col, row), null);
                                // Empty cells and cells whose text is exactly one of the two
                                // marker constants are skipped and leave result unchanged.
                                if (!string.IsNullOrEmpty(text) && !(text == _xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x) && !(text == _xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx))
                                {
                                    text = text.Replace(_xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x, _________xx_x_x__x__x__x("ͅ", "ϟ酷\u0096"));
                                    text = text.Replace(_xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx, _________xx_x_x__x__x__x("Ì.", "ê}して"));
                                    MarkdownRegexHelper._xx_xx_xx__xxx_x____xxx(text, false, (linked) =>
                                    {
                                        var formats = linked._x_xxx_xx__xxx_xx___xx.___xx___x_xx___xxx_xxxx(linked._x_xxx_xx__xxx_xx___xx._____x____xxxxx__xxxx_xx(linked.____x_x______xxx____x_xx, false, false, false) , !linked.____x_x______xxx____x_xx.HasSelection);
                                        var flags = linked._x_xxx_xx__xxx_xx___xx._x___xx__x_xx_x_xxxx__xx(formats, linked.____x_x______xxx____x_xx);

                                        // A kind missing from the flags dictionary counts as
                                        // false.
                                        result = flags.ContainsKey(formatKind.Value) ? flags[formatKind.Value] : false;
                                    });

                                    // Stops at the first cell lacking the format. After the pass,
                                    // result is true only if every checked cell had it, and null
                                    // if no cell passed the filter.
                                    if (result is false)
                                    {
                                        break;
                                    }
                                }
                            }
                            // The inner break leaves only the row loop; this repeats the test to
                            // leave the column loop as well.
                            if (result is false)
                            {
                                break;
                            }
                        }
                    }

                    for (int col = minCol - 1; col < maxCol; col++)
                    {
                        for (int row = minRow; row <= maxRow; row++)
                        {
                            // Unlike the first pass, the text is read raw and normalized only
                            // after the markers are handled.
                            string text = cells._x__x_xx_x_xx____xx_(col, row);
                            if (!string.IsNullOrEmpty(text) && !(text == _xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x) && !(text == _xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx))
                            {
                                var hasPrefix = text.Contains(_xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x);

                                // All occurrences of the prefix marker are replaced and one copy
                                // is inserted at index 0, so the text starts with the marker
                                // before parsing.
                                if (hasPrefix)
                                {
                                    text = text.Replace(_xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x, _________xx_x_x__x__x__x(";", ""));
                                    text = text.Insert(0, _xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x);
                                }

                                var hasSuffix = text.Contains(_xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx);

                                // The suffix marker gets the same treatment, with a single copy
                                // appended at the end.
                                if (hasSuffix)
                                {
                                    text = text.Replace(_xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx, _________xx_x_x__x__x__x("\x0007", "\x001F\b"));
                                    text = text.Insert(text.Length, _xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx);
                                }

                                text = MarkdownLineParser._xxxxxx_x__xx__xxx__x_x_(text, null);

                                // The second argument tells the parser whether the text carried
                                // either marker.
                                MarkdownRegexHelper._xx_xx_xx__xxx_x____xxx(text, hasPrefix || hasSuffix, (linked) =>
                                {
                                    // apply receives the first pass's result, which is the same
                                    // for every cell in the block.
                                    apply(linked, result);

                                    // Only the parsed organizer's first block is serialized back,
                                    // and the markers are restored afterwards so they keep their
                                    // positions at the start and end.
                                    var reference = linked._x__x_x____xxxx__x_xxxxx._xxx_x_xx_x_x_xxx_____xx(linked._x__x_x____xxxx__x_xxxxx.FirstBlock).Replace(_________xx_x_x__x__x__x("Ï", "ɋ坡秸碬峟\u0097重꧿畖자喎‷"), MarkdownLineParser.__x__x_x___xxxx__x___x_);

                                    if (hasPrefix)
                                    {
                                        reference = reference.Insert(0, _xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x);
                                    }

                                    if (hasSuffix)
                                    {
                                        reference = reference.Insert(reference.Length, _xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx);
                                    }

                                    // Written back to the same column and row that were read.
                                    cells._x_x_xx___x___xx______x(col, row, reference);
                                });
                            }
                        }
                    }
                }
            );
        }

        public void ________xxx___xxxx____x(MarkupType formatKind)
        {
            // Public entry point; all the work happens in ____x_x____x__xx_xxx_xx_.
            ____x_x____x__xx_xxx_xx_(formatKind);
        }

        public void _x__x_x_____x___xx__x_x_()
        {
            ___xx_xx_x__x__xxxx___x_(false);

            if (__x__x_x__xx_x_xx__x_(__x__xxx_________x__x_xx))
            {
                _x_xxx_x_xxx_________xx_(null, (organizer, value) =>
                {
                    // Passes a fixed set of defaults: one MarkupType value, LineType.Normal, the
                    // default style, two zeros, two empty strings and two empty colors.
                    organizer._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(organizer.____x_x______xxx____x_xx, MarkupType._x___x_xx_xx_xx___x_xx, LineType.Normal, _xx_xxxx__x___x_xx_x_x_x.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty);
                });
            }
            else
            {
                __xx_xx___xx_x__xx__x_x_._x_xxx_xx__xxx_xx___xx.____x_x_x___xxx__xx_x__(__x__xxx_________x__x_xx, MarkupType._x___x_xx_xx_xx___x_xx, LineType.Normal, _xx_xxxx__x___x_xx_x_x_x.Default, 0, 0, "", "", SKColor.Empty, SKColor.Empty);
            }
        }
        
        public bool __x__x_x__xx_x_xx__x_(Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot selection)
        {
            // Decided only from the selection's two positions.
            return __x_xx_xx_x____x_xx____x.__xx___xxx__x_x_xx_(selection._x_x__x____x_xxx__x_xx, selection.____xx_x_x__x___x__xx_x_);
        }

        internal string __xx__xx_xx__x_x_______()
        {
            var builder = new StringBuilder();
            // The output begins with a helper string, then the cells in row-major order.
            builder.Append(_________xx_x_x__x__x__x("]", "à\u0088\u00870³nëbCoºu"));

            var cells = new Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line, __xx_xx___xx_x__xx__x_x_, __xx__x_____x___xxxx__xx(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx.Line), false);
            __xx_xx___xx_x__xx__x_x_.__x_xx__xx__x__x___xxx_(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_, out var minCol, out var minRow, out var maxCol, out var maxRow);

            for (int row = minRow; row <= maxRow; row++)
            {
                // The row separator goes between rows, never before the first row or after the
                // last.
                if (row != minRow)
                {
                    builder.Append(_________xx_x_x__x__x__x("Ó\u009C", "Íw¬ç\u0018\u0015¸i±"));
                }

                for (int col = minCol - 1; col < maxCol; col++)
                {
                    // Each cell, including the last one in a row, is followed by the helper's
                    // separator string.
                    builder.Append(cells._x__x_xx_x_xx____xx_(col, row) + _________xx_x_x__x__x__x("\u0098", "Ú"));
                }
            }

            return builder.ToString();
        }
        /// <summary>
        /// Runs a two-integer cell operation on the cells of range's line; only range.Line is used
        /// from range.
        /// </summary>
        internal void __xxxxxx__x____x_xxx__x_(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ range, int first, int second)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_(__xx_xx___xx_x__xx__x_x_, __xx__x_xxxxx__x__xx__, range.Line, (Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx cells) =>
            {
                cells._x_x___xx_xx___xxxxxx_x(first, second);
            });
        }
        /// <summary>
        /// Same as the method above, calling the other two-integer cell operation.
        /// </summary>
        internal void _xx__xx_x__xxxxxxxxx__xx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ range, int first, int second)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_(__xx_xx___xx_x__xx__x_x_, __xx__x_xxxxx__x__xx__, range.Line, (Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx cells) =>
            {
                cells._x_x_xxx____x_xx_xx__xx(first, second);
            });
        }
    }
}
