/*
 * Reports seven boolean flags for a range, and shifts paragraph levels or indents by one step. The
 * flag method either forces every flag to one value or reads them from a single format or from
 * every part of the given paragraphs. The level method hands off to the indent method when every
 * paragraph carries one of three flags. Both shifting methods may first route the range to
 * __xxxx_____xx____x_x___, which reruns them per organizer sub-range and collects results through
 * the private struct. Both end by rebuilding text from the edited paragraphs and returning it
 * joined, with the new range passed out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x_xxxx_x__x_x___x__xx
    {
        /// <summary>
        /// When forcedValue is set, all seven keys take that value and neither paragraphs nor range
        /// is read.
        /// </summary>
        internal Dictionary<__x_xx__xx__xxxxxxx__xx, bool> _x_x_xxx__x___xxx_xxx_xx(List<____x___x___xx_x_x______> paragraphs, _x_x___x_x____x_xxxxx_x range, bool? forcedValue = null)
        {
            var result = new Dictionary<__x_xx__xx__xxxxxxx__xx, bool>();
            if (forcedValue.HasValue)
            {
                result.Add(__x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x, forcedValue.Value);
                result.Add(__x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x, forcedValue.Value);
            }
            else
            {
                // When the range's ______x__xx_xx__x____xx is false, each flag is copied from the
                // single format returned here. When it is true, a flag is true only if no part of
                // any paragraph has it cleared, so an empty paragraph list yields true for all
                // seven.
                _xxx____x__x_x_xx_x_xxx(range, out _, out var characterFormat);
                bool firstState = !range.______x__xx_xx__x____xx ? characterFormat.__x_x__xxxxx_x____xx____ : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part.__x_x__xxxxx_x____xx____));
                bool secondState = !range.______x__xx_xx__x____xx ? characterFormat.___xxx_x_x_____xx_x___x : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part.___xxx_x_x_____xx_x___x));
                bool thirdState = !range.______x__xx_xx__x____xx ? characterFormat.__xx_xx_x__xxxxxxxx_x_ : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part.__xx_xx_x__xxxxxxxx_x_));
                bool fourthState = !range.______x__xx_xx__x____xx ? characterFormat._xxxx_xx__xx_x_______x : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part._xxxx_xx__xx_x_______x));
                bool fifthState = !range.______x__xx_xx__x____xx ? characterFormat._xx___xxxx____x_xxxxxxx : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part._xx___xxxx____x_xxxxxxx));
                bool sixthState = !range.______x__xx_xx__x____xx ? characterFormat.___xx_xx___x______x__xx_ : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part.___xx_xx___x______x__xx_));
                bool seventhState = !range.______x__xx_xx__x____xx ? characterFormat.___x______xx_xx_x_x_xxx : !paragraphs.Any(paragraph => paragraph.__x___xx_x_x_x___xxxxxx_.Any(part => !part.___x______xx_xx_x_x_xxx));
                result.Add(__x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, firstState);
                result.Add(__x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, secondState);
                result.Add(__x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, thirdState);
                result.Add(__x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x, fourthState);
                result.Add(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___, fifthState);
                result.Add(__x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x, sixthState);
                result.Add(__x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x, seventhState);
            }
            return result;
        }

        /// <summary>
        /// Only steps of +1 or -1 are accepted; any other delta throws, with the value appended to
        /// the message.
        /// </summary>
        internal string _____xxx___xxxxxxx_x__(_x_x___x_x____x_xxxxx_x range, out _x_x___x_x____x_xxxxx_x resultRange, int delta)
        {
            if (delta != 1 && delta != -1)
                throw new Exception(__x_xxx___xxx___x_____xx("÷«º²¶\u0088\u008CÏ\u0092\u0098ixr:WICCXd", "c\u0099Ùç]O") + string.Format("{0}", delta));

            // When the check on the range's two members holds, the work goes to
            // __xxxx_____xx____x_x___. Its lambda runs this same method on each organizer's
            // sub-range and packs the text and sub-range into the struct.
            if (_xx___xx_x_x_xxxx_xx__x_._x___xxx____xx_xx___x__x(range.__xxx___x_x____xxxx__, range._x__x__x_x__x_x__x__xxx_))
                return __xxxx_____xx____x_x___(range, out resultRange, organizer => new _xx_x_x_____x__x_x__xxxx { ___x____xxxxxxxxx_______ = organizer._xx_x_x_xxx__xxxxxxxxx_x._____xxx___xxxxxxx_x__(organizer.____x__xxxxxx__x__x__xx_, out _x_x___x_x____x_xxxxx_x subRange, delta), _x_x_x____x_x___x_x_____ = subRange }, false);

            var paragraphs = _xxxx_x_xxx_x__x_x_x__xx._xx_x_x_xxx__xxxxxxxxx_x._x_xxx___xxx_____xx_x_(range, false, false, false);
            // All is true for an empty list, so an empty range also goes to the indent method;
            // decrease is chosen when delta is -1.
            if (paragraphs.All(item => item.______x_xx_xx_x__xxx____.___xxx_x______x___x__x_ || item.______x_xx_xx_x__xxx____.___xxx____x__x___xx_ || item.______x_xx_xx_x__xxx____._xx_xx_xx_xxxx__x_xx___x))
                return _xx__xxxxxx_x__x_x_xxx_x(range, out resultRange, delta == -1);

            foreach (var paragraph in paragraphs)
            {
                // Levels are clamped at zero: level 0 with delta -1 stays 0, while level 2 with +1
                // becomes 3.
                paragraph.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx += delta;
                if (paragraph.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx < 0) paragraph.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx = 0;
            }

            // The rebuild reports the resulting range through resultRange, and its pieces are
            // joined with one separator.
            return string.Join(__x_xxx___xxx___x_____xx("ï", ""), _xxxx_x_xxx_x__x_x_x__xx._xx_x_x_xxx__xxxxxxxxx_x._xx__xx__x__x_xxxx_x_xx(paragraphs, out resultRange));
        }

        internal string _xx__xxxxxx_x__x_x_xxx_x(_x_x___x_x____x_xxxxx_x range, out _x_x___x_x____x_xxxxx_x resultRange, bool decrease)
        {
            // Delegates the same way as the level method, passing decrease through to each
            // organizer's sub-range.
            if (_xx___xx_x_x_xxxx_xx__x_._x___xxx____xx_xx___x__x(range.__xxx___x_x____xxxx__, range._x__x__x_x__x_x__x__xxx_))
                return __xxxx_____xx____x_x___(range, out resultRange, organizer => new _xx_x_x_____x__x_x__xxxx { ___x____xxxxxxxxx_______ = organizer._xx_x_x_xxx__xxxxxxxxx_x._xx__xxxxxx_x__x_x_xxx_x(organizer.____x__xxxxxx__x__x__xx_, out _x_x___x_x____x_xxxxx_x subRange, decrease), _x_x_x____x_x___x_x_____ = subRange }, false);

            var paragraphs = _xxxx_x_xxx_x__x_x_x__xx._xx_x_x_xxx__xxxxxxxxx_x._x_xxx___xxx_____xx_x_(range, false, false, false);

            foreach (var paragraph in paragraphs)
            {
                var text = _xx___xx_x_x_xxxx_xx__x_.__x___x_x___xx_x_x_x_xxx(paragraph._xx___x_xxxx___x_xxx__x);
                // Paragraphs whose text this predicate accepts are left unchanged.
                if (_x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(text)) continue;
                // Two columns per level plus the length of the string derived from
                // ___x_xxxx___x_xxx___xx__: level 1 with a three-character string gives 2 + 3 = 5.
                int offset = paragraph.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx * 2;
                offset += _x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(paragraph.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__).Length;
                _x__xxx_xxx_xx____xx___ position = new _x__xxx_xxx_xx____xx___(paragraph._xx___x_xxxx___x_xxx__x, offset);
                // A positive _x_xxx___xxxxxxx_x__xxx is stepped only when the range flag is false,
                // and never beyond the constant bound for the chosen direction. Paragraphs in this
                // branch keep their _x_x__xxxxx___xxx_x__ unchanged.
                if (paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx > 0)
                {
                    if (!range.______x__xx_xx__x____xx)
                    {
                        if (decrease)
                        {
                            if (paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx != ___x_xxxxx_xxx__xxxxx_xx._xxx_xxxxxx___xx_x___)
                                paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx -= 1;
                        }
                        else if (paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx != ___x_xxxxx_xxx__xxxxx_xx.__x_xx__xx____x______xx_)
                            paragraph.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx += 1;
                    }
                }
                else if (decrease)
                {
                    // Decreasing lowers the count only when a tab sits at the computed position;
                    // the length test keeps a short text from indexing out of range.
                    if (text.Length > position.__xxxx__xx___x___xx____ && text[position.__xxxx__xx___x___xx____] == '\t') paragraph.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ -= 1;
                }
                else
                {
                    // Increasing needs no tab check and adds one to the count.
                    if (paragraph.______x_xx_xx_x__xxx____.___xxx____x__x___xx_)
                        paragraph.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ += 1;
                    else if (paragraph.______x_xx_xx_x__xxx____._x_xxxx_x_xx_x_xxx_xx_xx)
                        paragraph.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ += 1;
                    else
                        paragraph.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ += 1;
                }
            }

            // Joins the rebuilt paragraph text the same way as the level method and returns the
            // new range.
            return string.Join(__x_xxx___xxx___x_____xx("ð", ""), _xxxx_x_xxx_x__x_x_x__xx._xx_x_x_xxx__xxxxxxxxx_x._xx__xx__x__x_xxxx_x_xx(paragraphs, out resultRange));
        }

        /// <summary>
        /// Carries one sub-range's result text and its resulting range out of the lambdas passed to
        /// __xxxx_____xx____x_x___.
        /// </summary>
        private struct _xx_x_x_____x__x_x__xxxx
        {
            internal string ___x____xxxxxxxxx_______;
            internal _x_x___x_x____x_xxxxx_x _x_x_x____x_x___x_x_____;
        }
    }
}
