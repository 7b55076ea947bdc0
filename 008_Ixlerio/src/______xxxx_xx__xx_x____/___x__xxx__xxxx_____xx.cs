/*
 * Measures text widths for this partial sheet class and moves text within a block. The per-line
 * total sums per-inline widths. The per-inline method returns early for flagged inlines, checks a
 * width cache, and otherwise calls the paint-based measurer. That measurer resets the typeface,
 * fake bold, skew and size on one shared paint object on every call. It adds spacing for each run
 * that the static splitter returns. The other members build rectangles from a line span or a point
 * and pass them on, and two methods take a direction of -1 or 1 and place their edits between one
 * opening and one closing call.
 */
using Ixlerio._xx_x_xx____x_xxxx___x_;
using Ixlerio._xx_x_xx____x_xxxx___x_._xxxx_x__x__xxx_x_x____;
using Ixlerio._xx_x_xx____x_xxxx___x_._xxxx_x__x__xxx_x_x____._____x__x____xx_xxxxx___;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio.______xxxx_xx__xx_x____.___xx_____xx___x_x_;
using Ixlerio.______xxxx_xx__xx_x____.____xxxx_x__x__xxx_x_;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio._xx_xx__xxxx_x____xx_xx;
using WelreLio._xx___x___xxxxxx_xxxxxx._____x______x_x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace Ixlerio.______xxxx_xx__xx_x____
{
    public partial class ___x__xxx__xxxx_____xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Builds a rectangle from a line down to either the line's own bottom or the overall end,
        /// and passes it to the SKRect overload. It returns at once when the guarding flag is
        /// false. An index at or past the count is clamped to the last line: with 5 lines, index 10
        /// becomes 4.
        /// </summary>
        internal void _xxx____xx__xxx____x(int lineIndex, bool toEnd, float extraHeight = 0)
        {
            if (_x_x__x_xxx_xxxx__x == false)
                return;

            if (lineIndex >= _xx_xxxxxxx__x___x___x_._xx___xx_xxx__xx_xxxx__x)
                lineIndex = _xx_xxxxxxx__x___x___x_._xx___xx_xxx__xx_xxxx__x - 1;

            float top = ____x__x__xx_x__xx_xxx__._x_xxx_xx____xx______xxx(lineIndex);
            // When toEnd is set, the bottom is the overall height value rather than one line's
            // height, so the rectangle covers every line from lineIndex down.
            float bottom = toEnd ?
                _x__xxx_xxx_xxxxx_x_xxx_ + extraHeight :
                top + ____x__x__xx_x__xx_xxx__._x__x____x____x_xx___(lineIndex) + ___x__xxx___x_x___x_x + extraHeight;

            // The same vertical offset is added to both top and bottom, which shifts the rectangle
            // without changing its height.
            _xxx____xx__xxx____x(new SKRect(
                _x_xxxx_xx_x____x___xxx,
                top + ___x_x_xxxxxxx_x_xx_x_xx,
                _x_xxxx_xx_x____x___xxx + _x_____xxx___xxxxx_xx,
                bottom + ___x_x_xxxxxxx_x_xx_x_xx
                ));
        }

        /// <summary>
        /// Sums the width of every inline the line yields, each measured in full because length is
        /// left at -1.
        /// </summary>
        internal float __xx__xxxx_x_xx_xx_x_xx_(_x___x________xxxxx_xxxx line, int lineIndex)
        {
            float total = 0;

            foreach (___xx__x__x_x_xxx_xxxx__ inline in line._x___xxxx__xx_xxxx__x_x_())
            {
                float inlineWidth = __xxxxxxx_x_x___xx__xxx_(inline, line);

                total += inlineWidth;
            }

            return total;
        }

        /// <summary>
        /// Returns the width of an inline, or of only its first length characters when length is 0
        /// or more. The default -1 means the whole inline. Only whole-inline results are read from
        /// or written to the cache.
        /// </summary>
        internal float __xxxxxxx_x_x___xx__xxx_(___xx__x__x_x_xxx_xxxx__ inline, _x___x________xxxxx_xxxx line, int length = -1)
        {
            if (inline._xxx__xx_x______x_x_x_.Length == 0 || length == 0)
                return 0;

            // A flagged inline of this kind has no width when either the sheet-level flag or the
            // inline's own second flag is set.
            if (inline._x_x_x____________x_xx_x)
            {
                if (_x___x___xxx_x___xx____ || inline.__x_x___x_xx____xx_x____)
                    return 0;
            }

            if (inline._x__x_xx_x______x_xx_xxx)
                return 0;

            if (inline.____xxx___x_xx____xx___)
                return 0;

            if (inline._xx_____xx__x__x_x___x)
                return 0;

            if (inline._x_xxxx____x_xxx_x___xxx)
                return 0;

            if (inline.___x____xx_x_xx_xxx_x_)
                return 0;

            // For inlines with this flag, partial measurement is ignored and the whole inline is
            // measured. The same flag later rounds the width through the size-based helper.
            if (inline.__x___x_______xx_______)
                length = -1;

            // A length longer than the text is reported with code 935 and then clamped to the text
            // length, so the later Substring cannot go out of range.
            if (length > inline._xxx__xx_x______x_x_x_.Length)
            {
                _xxx_x_x___xx_x____x_x_x.___xx__xx__xx__xx_x_x___(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        _x__x___xxxx__xx_x_xx_x("qUv9#Fça¸", "\t\u008B\u009EÌC") + length + _x__x___xxxx__xx_x_xx_x("%e`:MGAQX6k&1\u0001\tN", "ÊBK¬ú¡pM") + inline._xxx__xx_x______x_x_x_.Length + _x__x___xxxx__xx_x_xx_x("U\u001Aìø±", "NÿÔ") + inline._xxx__xx_x______x_x_x_),
                    935);
                length = inline._xxx__xx_x______x_x_x_.Length;
            }

            // These inline kinds get their width from the inline's own object, using the line's
            // two properties and the inline's size, so they never reach the cache.
            if (inline.____xxxx_xx_x__x_x_xxxxx)
                return inline._xxxxx_xxx_x____________._xx_____x__x__xxx_x_x__x(
                    inline._xxxxx_xxx_x____________.___xxx__xxxx_x_x_______(line._xx_x_x_____x__xxxx____, line.__xx_x_x___xxx_x_xxxx___, inline.____xx_xxxxxxxxx_xx_xxx_));

            if (inline._x_x_x__x__xxxxx_x__xx__)
                return inline.____xx_xxxxxxxxx_xx_xxx_ * __x____xx_x__xx_x_xx_xx_._xx_xx_xxxxx____x______;

            if (inline._xx___xxx__x__xx__xxx_x)
                return 0;

            if (inline._x_xxxxxxx_x___xxxx_x_xx || inline.______xxxxxxxx_xxxx__x)
                return 0;

            if (inline.__xx__x_xxxx_xx_x___xx_)
                return inline.____xx_xxxxxxxxx_xx_xxx_ * __x____xx_x__xx_x_xx_xx_.__xx_xxxxx_x_xx____x___;

            // The cache key comes from the inline itself. A partial measurement of the same inline
            // would share that key, which is why the lookup and the store both require length ==
            // -1.
            string cacheKey = inline.__xxxx_xx__x___x_x_xxx__;

            if (length == -1 && ____x__x__xx_x__xx_xxx__ != null)
                if (____x__x__xx_x__xx_xxx__._x_x_xxx__x__xx_x__x__x._xx____x_x_x_x_xxx____(cacheKey, out float cachedWidth))
                    return cachedWidth;

            float width;

            bool skipCache = false;

            // Fixed-width kinds multiply a per-character value by the character count and a
            // constant. A partial length of 3 counts 3 characters and a whole inline counts its
            // full text length.
            if (inline.______x_x_xxxx_____x_xxx)
            {
                int count = length == -1 ? inline._xxx__xx_x______x_x_x_.Length : length;
                width = _x_xx_x_xxx_____xxx___x_ * count * __x____xx_x__xx_x_xx_xx_._xxxx_xxx_x__x_x__x_xxxx;
            }
            else if (inline._x_xxxxx____x___xxxx_x_)
            {
                int count = length == -1 ? inline._xxx__xx_x______x_x_x_.Length : length;
                width = inline._________x_x_xxxx_xxx__x * count * __x____xx_x__xx_x_xx_xx_._x_xx__x_x___xx_x___xx;
            }
            else
            {
                string content = inline._xxx__xx_x______x_x_x_;

                // Measures either the whole content or its first length characters, each passed
                // through the same transform first. The out flag reports a fallback font, and that
                // result is then kept out of the cache.
                width = __xx_xx___x_xxxx___x_xx_(length == -1 ? _xxxx_x__xx____x__x__x__._xxxx_xx_____x_x_xx_____(content) :
                                                                _xxxx_x__xx____x__x__x__._xxxx_xx_____x_x_xx_____(content.Substring(0, length)),
                                                 inline, out skipCache, _x___x___xx___xx_);

                // Padding counts once per side. A partial measurement that stops before the end
                // gets only one side: a padding field of 3 adds 6 for the whole inline but 3 for a
                // shorter prefix. A length equal to the text length still counts as whole here.
                float padding = inline._x__xx_x_xx_x__xxxxxx__ * 2;

                if (length >= 0 && length < content.Length)
                    padding /= 2;

                if (inline.__x___x_______xx_______)
                    width = _x_x____x____x___x_x__xx._____x_xxx__x__x_xxxxxxx(width, (int)Math.Round(inline.____xx_xxxxxxxxx_xx_xxx_));

                width += padding;
            }

            // Stores only whole-inline results whose measurement did not use a fallback font. The
            // null-conditional makes the store a no-op when there is no cache object.
            if (length == -1 && skipCache == false)
                ____x__x__xx_x__xx_xxx__?._x_x_xxx__x__xx_x__x__x.
                _xxx___xx_x___x__x_x___x(cacheKey, width);

            return width;
        }

        /// <summary>
        /// Splits text into ordered runs of three kinds. First come the ranges reported by the
        /// first scanner, then those reported by the second, then every remaining character on its
        /// own. A surrogate pair counts as one run of length 2. For example, "a" followed by one
        /// emoji gives runs (0,1) and (1,2).
        /// </summary>
        public static List<_x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__> __________x_xx_x___xx___(string text)
        {
            var runs = new List<_x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__>();
            char[] chars = text.ToCharArray();
            bool[] blocked = new bool[chars.Length];

            // Every range the first scanner reports is recorded and then blanked to spaces and
            // marked as blocked. This keeps the second scanner and the final pass from using those
            // characters again.
            _x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x.___xxxx___x_xxx__x(text, delegate (int start, int length)
            {
                runs.Add(new _x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__()
                {
                    ____x___xxxx_____x___xx_ = _x__xxxx_x_xx__xx_xxx_x._x______x_x_______x_xx_.___xx_xx_____xx___,
                    ____x_x_x_xxx___x__x_x_ = start,
                    _x_xx__x__xxx_xx_x_xxxx_ = length,
                });

                for (int i = start;
                         i < start + length;
                         i++)
                {
                    chars[i] = ' ';
                    blocked[i] = true;
                }
            });

            // Only the first scanner's blanks are copied back into text before the second scan.
            // Blanks from the second scan live only in chars, and the final pass relies on the
            // blocked array instead.
            text = new string(chars);

            _x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x.__xxxx_xx_x__xx_____xx_x(text, delegate (int start, int length)
            {
                runs.Add(new _x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__()
                {
                    ____x___xxxx_____x___xx_ = _x__xxxx_x_xx__xx_xxx_x._x______x_x_______x_xx_.___xxxx_xxxxx___xx__x,
                    ____x_x_x_xxx___x__x_x_ = start,
                    _x_xx__x__xxx_xx_x_xxxx_ = length,
                });

                for (int i = start;
                         i < start + length;
                         i++)
                {
                    chars[i] = ' ';
                    blocked[i] = true;
                }
            });

            // Each blocked position is skipped one at a time. A surrogate pair becomes a single
            // two-char run only when both halves are unblocked.
            for (int i = 0; i < chars.Length;)
            {
                if (blocked[i])
                {
                    i += 1;
                }
                else if (i + 1 < chars.Length && blocked[i + 1] == false &&
                         char.IsSurrogatePair(text, i))
                {
                    runs.Add(new _x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__()
                    {
                        ____x___xxxx_____x___xx_ = _x__xxxx_x_xx__xx_xxx_x._x______x_x_______x_xx_.____xxx___x_xx____xx,
                        ____x_x_x_xxx___x__x_x_ = i,
                        _x_xx__x__xxx_xx_x_xxxx_ = 2,
                    });
                    i += 2;
                }
                else
                {
                    runs.Add(new _x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__()
                    {
                        ____x___xxxx_____x___xx_ = _x__xxxx_x_xx__xx_xxx_x._x______x_x_______x_xx_.____xxx___x_xx____xx,
                        ____x_x_x_xxx___x__x_x_ = i,
                        _x_xx__x__xxx_xx_x_xxxx_ = 1,
                    });
                    i += 1;
                }
            }

            // Runs are added in scanner order, so they are sorted here by start position. The
            // result then reads left to right through the text.
            runs.Sort((_x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__ first, _x__xxxx_x_xx__xx_xxx_x.__x__x______x__xx____x__ second) =>
                                               first.____x_x_x_xxx___x__x_x_ - second.____x_x_x_xxx___x__x_x_);

            return runs;
        }

        /// <summary>
        /// Sets up the shared paint object from the style and measures text. The typeface resolver
        /// sets fallbackFont, bold and italic. Because the paint keeps these settings after the
        /// call, each measurement must set all of them again before measuring.
        /// </summary>
        public float __xx_xx___x_xxxx___x_xx_(string text, ___xx__x__x_x_xxx_xxxx__ style, out bool fallbackFont, int maxWidth = -1)
        {
            bool bold, italic;

            _x___xxxx___x_x__xxxx.Typeface = _xx_x_xx____x_xxxx___x_.
                  _xxxx_x__x__xxx_x_x____.
                  _____x__x____xx_xxxxx___._xx_xxxxxx_x__xx___x___(
                      style,
                      _x__x__xx_x_x_xx_x_xx,
                      out fallbackFont,
                      out bold,
                      out italic);

            _x___xxxx___x_x__xxxx.FakeBoldText = bold;

            // Italic is drawn as a skew of the upright face rather than through a separate
            // setting; non-italic text resets the skew to 0 so an earlier italic call does not
            // carry over.
            _x___xxxx___x_x__xxxx.TextSkewX = italic ? __x____xx_x__xx_x_xx_xx_.___xxx_x_x_x__xx___ : 0;

            _x___xxxx___x_x__xxxx.TextSize = style.____xx_xxxxxxxxx_xx_xxx_;

            if (maxWidth > 0)
            {
                // A positive maxWidth cuts the text to a rough character budget of maxWidth /
                // (XHeight × 0.4). For example, maxWidth 200 and an XHeight of 10 allow 50
                // characters.
                int charLimit = (int)(maxWidth / (_x___xxxx___x_x__xxxx.FontMetrics.XHeight * 0.4f));

                if (text.Length > charLimit)
                    text = text.Remove(charLimit);
            }

            // A static switch chooses between the helper measurer and SkiaSharp's own MeasureText
            // on the same configured paint.
            float width = ___xx__x_x_xx_xxxxx_._xx_xxx___x_xx_xx___xxxx ?
                WelreLio._xx_xx__xxxx_x____xx_xx.__xx_x_x_x_xxx_x_____x.
                    __xxxx_x__x___xxx_x_xxx(_x___xxxx___x_x__xxxx, text) :
                _x___xxxx___x_x__xxxx.
                    MeasureText(text);

            // Adds spacing of size × runs × the style's spacing value, with runs taken from the
            // splitter. With size 12, 5 runs and 0.1 this adds 6, and a surrogate pair counts as
            // one run.
            if (style._xx___xx_x_x_x_xxx___xx_ != 0)
                width += style.____xx_xxxxxxxxx_xx_xxx_ * __________x_xx_x___xx___(text).Count * style._xx___xx_x_x_x_xxx___xx_;

            return width;
        }
        /// <summary>
        /// Set true when a point is placed and false when it is cleared.
        /// </summary>
        public bool __xxxx_x_xxxx_xx__x_x___ { get; private set; }
        /// <summary>
        /// Rectangle centred on the stored point: a constant half-width either side and half of the
        /// height value above and below.
        /// </summary>
        SKRect _x__x_x___xxxxx__xxxx__x
        {
            get => new SKRect(
                _x__xx_x_xx__x_x_xxxx__x.X - __x____xx_x__xx_x_xx_xx_._xx_x_x_x__xxxx_xx___xx_,
                _x__xx_x_xx__x_x_xxxx__x.Y - ___x__xxx___x_x___x_x / 2,
                _x__xx_x_xx__x_x_xxxx__x.X + __x____xx_x__xx_x_xx_xx_._xx_x_x_x__xxxx_xx___xx_,
                _x__xx_x_xx__x_x_xxxx__x.Y + ___x__xxx___x_x___x_x / 2
                );
        }
        /// <summary>
        /// The rectangle is passed once before the point changes and once after. Both the old area
        /// and the new one therefore reach the same call.
        /// </summary>
        public void _xxxx__xxxx_x_____x_xxx(SKPoint point)
        {
            __xxxx_x_xxxx_xx__x_x___ = true;
            __x___xx__xx__x__x_._x___xx_x_x____xxxx_x_xx(this, _x__x_x___xxxxx__xxxx__x);
            _x__xx_x_xx__x_x_xxxx__x = point;
            __x___xx__xx__x__x_._x___xx_x_x____xxxx_x_xx(this, _x__x_x___xxxxx__xxxx__x);
        }
        /// <summary>
        /// Clears the flag and passes the rectangle at the current point, so the last area is
        /// handed on once more.
        /// </summary>
        public void _xxx__xxxxx_xx_x__x_x_x_()
        {
            __xxxx_x_xxxx_xx__x_x___ = false;
            __x___xx__xx__x__x_._x___xx_x_x____xxxx_x_xx(this, _x__x_x___xxxxx__xxxx__x);
        }
        internal void __xx_x_x____xx__x_x__x_x(int direction) // -1 or 1
        {
            // Any direction other than -1 or 1 throws before anything is changed.
            if (direction != 1 && direction != -1)
                throw new Exception(_x__x___xxxx__xx_x_xx_x("ÙùèÄÀÚÞá¬ªº©\u0085Ë\u0084\u0098m}j6", "þ\u008Dë²ÿ8§") + direction);

            // Opens the edit that the closing call at the end of the method finishes. The text and
            // the selection are derived, then applied back through the same object.
            ___xx__xxxx___xxxxxxx_x_(_x__x___xxxx__xx_x_xx_x("¼µ»´«¶¯©Ðä¾ÄÎÏÍû", ":u?Ã¹\u0080ç\u009BÊW"), false);
            string text = __x___xx__xx__x__x_._xx_x______x_____xx__.__xxxxx_xxxx_xxxxx_x__(___xxxxx_x_x__x_xxx_xxx_, out RemarkRange selection, direction);
            __x___xx__xx__x__x_._xx_x______x_____xx__._xxxx___xx_xxxx_xx__(__x___xx__xx__x__x_, text, selection, null, null, false);
            _x_____xx_x_xxxx__x_x_x_(_x__x___xxxx__xx_x_xx_x("ÚÈÆÀÒÙ\u008A¤µ½±\u0092", "â\u009DHÐ¾U\u000B"));
        }

        internal void __xx_xxxxxxxx_xxx_xx_x(int direction) // -1 or 1
        {
            // Same direction check as above, also made before any change.
            if (direction != 1 && direction != -1)
                throw new Exception(_x__x___xxxx__xx_x_xx_x("@-6¥0Î¡n§á", "\u00179\u001D¡ÏÙ") + direction);

            int firstLine = ___xxxxx_x_x__x_xxx_xxx_._xx___xxxx__x_______x_x.__xx____xx______x__x____;
            int lastLine = ___xxxxx_x_x__x_xxx_xxx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____;

            Guid firstBlock = _xx_xxxxxxx__x___x___x_.__xx_x__x_x_x____x_xxx_x(firstLine);
            Guid lastBlock = _xx_xxxxxxx__x___x___x_.__xx_x__x_x_x____x_xxx_x(lastLine);

            // Lines from two different blocks cannot be moved together, so this throws.
            if (firstBlock != lastBlock)
                throw new Exception(_x__x___xxxx__xx_x_xx_x("īîii£·¦º»\u0013%\u001F\b\u0013Ý£m\u0091\u0099\u0082", "\u0015oáMh/Lr\u0099,¹\u008CÉ\u000B"));

            lastLine = __x___xx__xx__x__x_._x_x______xxxx_x___xxx__(lastLine);

            _xx_xxxxxxx__x___x___x_.__xxx_x___x___x__x__xx_x(firstBlock, false, out _____xx___xxxxxxx_x_xx__ blockStart, out _____xx___xxxxxxx_x_xx__ blockEnd);

            // Moving up from the block's first line, or down past its last line, returns here.
            // Both returns come before the opening call, so no edit is left unclosed.
            if (direction == -1 && firstLine <= blockStart.__xx____xx______x__x____)
                return;
            if (direction == 1 && lastLine >= blockEnd.__xx____xx______x__x____)
                return;

            ___xx__xxxx___xxxxxxx_x_(_x__x___xxxx__xx_x_xx_x("ÍÌõöùôûøû", "½%¢3ð$àBº\u0090a"), false);

            int targetLine, anchorLine;
            _____xx___xxxxxxx_x_xx__ targetLocation;
            _____xx___xxxxxxx_x_xx__ anchorLocation;
            int lineIndex;
            string movedText;

            // Each selected line that meets the first test gets the same per-line call. The range
            // is then set to span from the first line's start to the last line's end.
            for (lineIndex = firstLine;
                 lineIndex <= lastLine;
                 lineIndex++)
                if (__x___xx__xx__x__x_._xxx__x__xxxxx____xxxx__(lineIndex))
                    __x___xx__xx__x__x_._xx___xxxxx_xxx____x__xx(lineIndex, false);

            __x___xx__xx__x__x_.__x_x_x_x_xxx_x__x_xx__(_xx_xxxxxxx__x___x___x_._x_x__xxxxxxx__xxx__x(firstLine), _xx_xxxxxxx__x___x___x_._x__xxx____x_xx_x_xxxx(lastLine), false);

            // Moving up swaps the selection with the line above it, and moving down swaps it with
            // the line below. The anchor is the selection line on the far side from the target.
            if (direction == -1)
            {
                targetLine = firstLine - 1;
                anchorLine = lastLine;

                targetLocation = _xx_xxxxxxx__x___x___x_._x_x__xxxxxxx__xxx__x(targetLine);
            }
            else
            {
                targetLine = lastLine + 1;
                anchorLine = firstLine;

                targetLocation = _xx_xxxxxxx__x___x___x_._x__xxx____x_xx_x_xxxx(lastLine);
            }

            // When the target line fails the first test but meets the second, the lines above it
            // are processed upward toward the block start. This continues until a line no longer
            // meets the second test.
            if (__x___xx__xx__x__x_._xxx__x__xxxxx____xxxx__(targetLine))
                __x___xx__xx__x__x_._xx___xxxxx_xxx____x__xx(targetLine, false);
            else if (__x___xx__xx__x__x_.__x__x__xx_xx__x______xx(targetLine, false))
            {
                for (int i = targetLine - 1;
                         i >= blockStart.__xx____xx______x__x____;
                         i--)
                {
                    if (__x___xx__xx__x__x_._xxx__x__xxxxx____xxxx__(i))
                        __x___xx__xx__x__x_._xx___xxxxx_xxx____x__xx(i, false);

                    if (__x___xx__xx__x__x_.__x__x__xx_xx__x______xx(i, false) == false)
                        break;
                }
            }

            movedText = _xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(targetLine);
            bool firstFlag, secondFlag;

            // Removes the target line's text plus one extra character. For a target line "abc"
            // that is 4 characters, taken from the target's start when moving up or from the last
            // selected line's end when moving down.
            _xx_xxxxxxx__x___x___x_.___xxxx__x_xx__xx_x____x(targetLocation, movedText.Length + 1, _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x, ___xxx_x_x__xx_x_xxxxxx, out firstFlag);

            // After the removal, index anchorLine holds the line that was next to the anchor, so
            // the moved text plus its separator goes in at that line's start.
            if (anchorLine != blockEnd.__xx____xx______x__x____)
            {
                anchorLocation = _xx_xxxxxxx__x___x___x_._x_x__xxxxxxx__xxx__x(anchorLine);
                _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(anchorLocation, movedText + _x__x___xxxx__xx_x_xx_x("Q", "\u0081^¨Òø\u0083ð"), _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x, ___xxxxx_x_x__x_xxx_xxx_, out firstFlag, out secondFlag, false, false);
            }
            else
            {
                // When the anchor was the block's last line, the removal moved it up one index to
                // anchorLine - 1. The separator and text are therefore appended at that line's
                // end, and the range is set to end there.
                anchorLocation = _xx_xxxxxxx__x___x___x_._x__xxx____x_xx_x_xxxx(anchorLine - 1);
                _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(anchorLocation, _x__x___xxxx__xx_x_xx_x("Ë", "\u001D0ï\u0084,}") + movedText, _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x, ___xxxxx_x_x__x_xxx_xxx_, out secondFlag, out firstFlag, false, false);

                __x___xx__xx__x__x_.__x_x_x_x_xxx_x__x_xx__(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, anchorLocation, false);
            }

            // Moving down put the text plus one character before the selection, so the range start
            // moves forward by that count. For "abc" the start moves forward by 4.
            if (direction == 1)
                __x___xx__xx__x__x_.__x_x_x_x_xxx_x__x_xx__(_xx_xxxxxxx__x___x___x_.__xx__xx_____xxxx_x__xx_(anchorLocation, movedText.Length + 1, false), __x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, false);

            __x___xx__xx__x__x_._x__x____xxxxx_xxxx__();
            _x_____xx_x_xxxx__x_x_x_(_x__x___xxxx__xx_x_xx_x("JacyoC_]L", "8Qu\u0008C²Í\u0017X¿q"));
        }
    }
}
