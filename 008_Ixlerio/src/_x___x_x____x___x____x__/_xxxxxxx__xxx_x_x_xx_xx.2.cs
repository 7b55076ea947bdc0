/*
 * Measures the horizontal extent of a line's parts, works out how many characters of a part fit a
 * given width, and hands rectangles for lines, a movable point and two stored positions to an
 * `SKRect` overload of `_xxxxxx_xxx_xxxx___x___x`. Per-part widths go through a shared cache when
 * the whole part is measured. Both measuring and fitting first set the shared paint
 * `______xxx___xxxx___xxx__` from the part. `__x___x__x__xx_x_xx_____` splits text into link,
 * image and single-character tokens, and those tokens drive the extra spacing that
 * `_xx______x_xx_x______x_x` adds. The file also rebuilds a horizontal gradient shader and runs a
 * content exchange that accepts only direction 1 or -1.
 */
using HtmlAgilityPack;
using Ixlerio._________.Me_Agent;
using Ixlerio._________.core.view.Component;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio.__x_x_____x__xx__x__x_xx;
using Ixlerio.___x__xx__x__x_x_xx_xx_.Fragment;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio.ME;
using WelreLio.ME.Android.UI;
using WelreLio.ME._xxxx__x_x_x__x__;
using WelreLio.ME._xxxx__x_x_x__x__.__x_x__x_xxxxx_x_x_x___;
using WelreLio.SkiaSharp;
using WelreLio.SkiaSharp.Ixlerio._x_x__xx___xx_xx__x_x__x_;
using WelreLio.SkiaSharp.Ixlerio._x_x_x___x_____xx_xxx___x;
using WelreLio.SkiaSharp.Ixlerio.___x__xx__x__x_x_xx_xx_;
using WelreLio.SkiaSharp.Ixlerio.__x_x_____x__xx__x__x_xx;
using TargetKeyValue = WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x._xxxxxx_x__xxx_xxx__xx_x;
using KeyType = WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x.___x___x_x_x_____x_x__x;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Builds a rectangle for one line, or from that line down to `____x___xxx___xx_x____x`
        /// when `toEnd` is set, and passes it to the `SKRect` overload. Nothing happens while
        /// `_x__x_xxx_x_x____x___xx_` is false.
        /// </summary>
        internal void _xxxxxx_xxx_xxxx___x___x(int lineIndex, bool toEnd, float extraHeight = 0f)
        {
            if (!_x__x_xxx_x_x____x___xx_)
            {
                return;
            }
            // Only the upper bound is clamped, so an index past the end maps to the last line.
            // Negative indices pass through unchanged.
            if (lineIndex >= ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x)
            {
                lineIndex = ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x - 1;
            }
            float top = _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(lineIndex);
            // In the single-line case the bottom is the line's top plus its height plus
            // `_x___x__xxx___x_xxx_x__x`. Both branches then add `extraHeight`, and the rectangle
            // below shifts both edges by `_xx_x___x_xx__xx_x_xxx__`.
            float bottom = toEnd ? ____x___xxx___xx_x____x + extraHeight : top + _xxx___xx_xx_x_x_xxxxxxx.__x_x_x_xx_xx____xx___x(lineIndex) + _x___x__xxx___x_xxx_x__x + extraHeight;
            _xxxxxx_xxx_xxxx___x___x(new SKRect(_x_____xxxxxxx_xx_x_x, top + _xx_x___x_xx__xx_x_xxx__, _xxx______x_xxxx___xx_x + _x_____xxxxxxx_xx_x_x, bottom + _xx_x___x_xx__xx_x_xxx__));
        }

        /// <summary>
        /// Sums the full width of every part of the line. Passing -1 lets each part use the width
        /// cache.
        /// </summary>
        internal float _xxxxxxx_x__xxx_x_xxx__x(____xx_x___xxxxx_x___x_x line, int lineIndex)
        {
            float total = 0f;
            foreach (_xx_x_xx_x____xxx_xxxxxx item in line.__xx__xxx___xxxxx__x_xx())
            {
                float width = __x_xxx___x__xxx_x___(item, line, -1);
                total += width;
            }
            return total;
        }

        /// <summary>
        /// Returns a part's width in pixels, for the first `charCount` characters or for the whole
        /// part when `charCount` is -1. The special kinds of part are checked in a fixed order, and
        /// the first match decides the result. Only full measurements that were not flagged offline
        /// are read from or stored in the cache under `_______x_x___x_____x__xx`.
        /// </summary>
        internal float __x_xxx___x__xxx_x___(_xx_x_xx_x____xxx_xxxxxx part, ____xx_x___xxxxx_x___x_x line, int charCount = -1)
        {
            // An empty part, or a request for zero characters, has no width.
            if (part.____xx_xxx_xx_x__x_xx_x_.Length == 0 || charCount == 0)
            {
                return 0f;
            }
            if (part._____xxx_x_x_xxx__x__ && (_xx__xx_x_x__xx_x____ || part._xx____xxx______x____x_))
            {
                return 0f;
            }
            if (part.__x___xx_xx__x__xx_____x || part.__x___xx__x__x__xxxx_x_x || part._x_x_xxx_xx____x__xxx_ || part._x_x__x__x__xx___xx_x || part.______x_x_x__xx_xxx___)
            {
                return 0f;
            }
            // For this kind of part a partial request is widened to the whole part, which also
            // makes it eligible for the cache.
            if (part.__xx__x____x___xxx___x__)
            {
                charCount = -1;
            }
            string text = part.____xx_xxx_xx_x__x_xx_x_;
            // A request longer than the text is logged with code 940 and clamped to the text
            // length. After clamping, `charCount` is no longer -1, so the result is neither cached
            // nor given half padding.
            if (charCount > text.Length)
            {
                string message = _x_x_x__x_xx_x___xx_x_x_("üÝÃÓ§ª¦¼¡\u0093Î", "×\u008DNô") + charCount
                    + _x_x_x__x_xx_x___xx_x_x_("Â\u0080\u0083×\u0092ics~P\tD__+l", "å;\u009E#)\u0094d") + text.Length
                    + _x_x_x__x_xx_x___xx_x_x_("\u0080ÁÁÇ\u009C", "\u00A0â\u0003\u001A\"?Ý") + text;
                _xx____xx__xx__x_x___xxx.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(message, Array.Empty<object>()), 940);
                charCount = text.Length;
            }
            // This kind of part delegates to its own layout object. That object gets the line's
            // values and the part's size, and its result is converted back to a width.
            if (part._x______x______xxx_x__xx)
            {
                _xxxx____xx_x___xxxxxxx layout = part._x_x__x_x_xx__x___xxx__;
                int? lineHeight = line.__x____x_xx________x_xx_;
                int result = layout.__xxx_xx__xx__xxx__xxx_x(line._xx_x_x___x__xxx_x_x__, (float?)lineHeight, part._x______xx_x____xxx_xxx_);
                return layout.___x_xx_x__x____xxxx(result);
            }
            // Width here is the part's size times a fixed factor, whatever the text length.
            if (part._xx_xx_______xxx_x__xx_x)
            {
                return part._x______xx_x____xxx_xxx_ * _xx_____x_x__x_x_xxx___x._x______x__x__xxx_xxx_x_;
            }
            if (part._x____x_x_xxxx___xxx_xx || part.____x_xxx____xxx_xx_xx_ || part._x_xxx_x_x_xx__xx_x_xx_x)
            {
                return 0f;
            }
            if (part._xxxx___xxxxxx_____xx__)
            {
                return part._x______xx_x____xxx_xxx_ * _xx_____x_x__x_x_xxx___x._xx__xxxx_____xxx_x_xx_x;
            }
            string cacheKey = part._______x_x___x_____x__xx;
            // The cache is used only when it exists and the whole part is requested, because
            // prefix widths differ from the full width.
            if (charCount == -1 && _xxx___xx_xx_x_x_xxxxxxx != null && _xxx___xx_xx_x_x_xxxxxxx.__x___x_x__xxx_xx___xx_x._x______xxxx____x_xxx___(cacheKey, out float cached))
            {
                return cached;
            }
            float width;
            bool isOffline = false;
            // `count` is the number of characters being measured. For example, a 12-character part
            // asked for 5 gives 5, and -1 gives 12.
            int count = charCount == -1 ? text.Length : charCount;
            if (part._xx_x__x_x__xxx____xxxx_)
            {
                width = _xx____x__x___xxx_xxx * count * _xx_____x_x__x_x_xxx___x._xxxx_x_xxx_x__xx_xxx_;
            }
            else if (part.___xx__x____xx____x___x_)
            {
                width = part._xxxxxx_xxxxx_xx__xx_xxx * count * _xx_____x_x__x_x_xxx___x._xx_xx_x_xxxx_____xx____;
            }
            else
            {
                // The text, or just its prefix, goes through
                // `MarkdownEditorCore._xx__xxx_x____x_x__xxx` before measuring. The measurement
                // can therefore differ from the raw characters.
                string shown = charCount == -1 ? MarkdownEditorCore._xx__xxx_x____x_x__xxx(text) : MarkdownEditorCore._xx__xxx_x____x_x__xxx(text.Substring(0, charCount));
                width = __x_x_x____xx_xxx_xx_xx_(shown, part, out isOffline, _x__x__x___x__x__x___xxx);
                // A whole part gets padding on both sides, twice `_xx__xxx__x__xx_x_xx_xx`. A
                // strict prefix gets one padding. With padding 3, that is 6 for the full part and
                // 3 for a prefix.
                float padding = part._xx__xxx__x__xx_x_xx_xx * 2f;
                if (charCount >= 0 && charCount < text.Length)
                {
                    padding /= 2f;
                }
                if (part.__xx__x____x___xxx___x__)
                {
                    // The measured width is passed through a helper together with the part's size
                    // rounded to an integer, before padding is added.
                    width = ____x__x_x____x___xx_xx_.___xx__xx____xxx_xxx_x(width, (int)Math.Round((double)part._x______xx_x____xxx_xxx_));
                }
                width += padding;
            }
            // Widths measured with an offline font are returned but not cached, so a later
            // measurement can replace them.
            if (charCount == -1 && !isOffline)
            {
                _xxx___xx_xx_x_x_xxxxxxx?.__x___x_x__xxx_xx___xx_x.__xxx___x__x___x__xx____(cacheKey, width);
            }
            return width;
        }

        /// <summary>
        /// Splits text into tokens sorted by start index. The first scanner reports link spans, and
        /// the second reports image spans in the text that remains. Every character outside those
        /// spans becomes a one-character word token, or a two-character token for a surrogate pair.
        /// For example, "ab" followed by a four-character link gives word (0,1), word (1,1) and
        /// link (2,4).
        /// </summary>
        public static List<TargetKeyValue> __x___x__x__xx_x_xx_____(string text)
        {
            List<TargetKeyValue> list = new List<TargetKeyValue>();
            char[] chars = text.ToCharArray();
            bool[] covered = new bool[chars.Length];
            WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x.__xxx_xx__x___x_____x_xx.__xx____xxx_x__x_xx__x_x(text, delegate (int start, int length)
            {
                list.Add(new TargetKeyValue
                {
                    _____x__xx_xx_xxx__xxxxx = KeyType.Link,
                    __x_x___x___xx___xx__x__ = start,
                    __x__xxx_xx__xxx_x__x__ = length
                });
                for (int i = start; i < start + length; i++)
                {
                    // Characters inside a link are blanked before the image scan. An image can
                    // therefore never be reported inside a link, and both loops mark those
                    // positions as already covered.
                    chars[i] = ' ';
                    covered[i] = true;
                }
            });
            text = new string(chars);
            WelreLio.__xxxx_xxx_x_x_x___x_x.__x___xx_xx_xx_xxx_x.__xxx_xx__x___x_____x_xx._x_x__xxx_x_x_x___x___(text, delegate (int start, int length)
            {
                list.Add(new TargetKeyValue
                {
                    _____x__xx_xx_xxx__xxxxx = KeyType.ImageUrl,
                    __x_x___x___xx___xx__x__ = start,
                    __x__xxx_xx__xxx_x__x__ = length
                });
                for (int i = start; i < start + length; i++)
                {
                    chars[i] = ' ';
                    covered[i] = true;
                }
            });
            int num = 0;
            while (num < chars.Length)
            {
                if (covered[num])
                {
                    num++;
                    continue;
                }
                // A surrogate pair becomes one token only when its second half is not covered.
                // Otherwise the first half is emitted alone.
                if (num + 1 < chars.Length && !covered[num + 1])
                {
                    if (char.IsSurrogatePair(text, num))
                    {
                        list.Add(new TargetKeyValue
                        {
                            _____x__xx_xx_xxx__xxxxx = KeyType.Word,
                            __x_x___x___xx___xx__x__ = num,
                            __x__xxx_xx__xxx_x__x__ = 2
                        });
                        num += 2;
                        continue;
                    }
                }
                list.Add(new TargetKeyValue
                {
                    _____x__xx_xx_xxx__xxxxx = KeyType.Word,
                    __x_x___x___xx___xx__x__ = num,
                    __x__xxx_xx__xxx_x__x__ = 1
                });
                num++;
            }
            // The tokens are appended link spans first, then image spans, then word characters, so
            // sorting by start restores text order.
            list.Sort((TargetKeyValue left, TargetKeyValue right) => left.__x_x___x___xx___xx__x__ - right.__x_x___x___xx___xx__x__);
            return list;
        }

        /// <summary>
        /// Measures text with the shared paint after setting its typeface, fake bold, skew and size
        /// from the part. `isOffline` reports what the typeface lookup returned.
        /// </summary>
        public float __x_x_x____xx_xxx_xx_xx_(string text, _xx_x_xx_x____xxx_xxxxxx part, out bool isOffline, int maxWidth = -1)
        {
            ______xxx___xxxx___xxx__.Typeface = Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_._x_x__x___x_xxxxx____xx_(part, __xxxxx_xx_xxxxx____x_x, out isOffline, out bool useFakeTypeface, out bool useSkewTypeface);
            ______xxx___xxxx___xxx__.FakeBoldText = useFakeTypeface;
            ______xxx___xxxx___xxx__.TextSkewX = (useSkewTypeface ? _xx_____x_x__x_x_xxx___x._xxx____x_x_x___xxx_xx_ : 0f);
            ______xxx___xxxx___xxx__.TextSize = part._x______xx_x____xxx_xxx_;
            if (maxWidth > 0)
            {
                // A positive `maxWidth` cuts the text to an estimated character limit of `maxWidth
                // / (XHeight * 0.4)`. For example, 200 with an x-height of 10 allows 50
                // characters.
                int num = (int)((float)maxWidth / (______xxx___xxxx___xxx__.FontMetrics.XHeight * 0.4f));
                if (text.Length > num)
                {
                    text = text.Remove(num);
                }
            }
            // A static switch picks between `SKPaint.MeasureText` and an alternative measuring
            // helper.
            float result = (!_x_x_____xx__xx_x____x_x._xx_xx______x_xx____x_) ? ______xxx___xxxx___xxx__.MeasureText(text) : WelreLio.__xxxx_xxx_x_x_x___x_x._xxx_____xx_x_xxx_x___._xx______xx_x______x__(______xxx___xxxx___xxx__, text);
            if (part._xx______x_xx_x______x_x != 0f)
            {
                // Spacing is added once per token rather than once per character, so a link adds a
                // single gap. With size 16, factor 0.1 and three tokens, 4.8 is added.
                result += part._x______xx_x____xxx_xxx_ * __x___x__x__xx_x_xx_____(text).Count * part._xx______x_xx_x______x_x;
            }
            return result;
        }

        /// <summary>
        /// Set by `_x_x__xx_____xxxx___xx__` and cleared by `__xx__x_x____x_xx_xxxx_`.
        /// </summary>
        public bool ___x_x_xx_xx__x_x_x____x { get; private set; }

        /// <summary>
        /// A rectangle centred on `_x_x__xxxxxxxx___xx___xx`, with a fixed half-width and half of
        /// `_x___x__xxx___x_xxx_x__x` above and below the point.
        /// </summary>
        private SKRect _x___x____x__x_xxxxxx___
        {
            get
            {
                return new SKRect(_x_x__xxxxxxxx___xx___xx.X - _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx, _x_x__xxxxxxxx___xx___xx.Y - _x___x__xxx___x_xxx_x__x / 2, _x_x__xxxxxxxx___xx___xx.X + _xx_____x_x__x_x_xxx___x.__x__x_x__x_x__xxx_xx_xx, _x_x__xxxxxxxx___xx___xx.Y + _x___x__xxx___x_xxx_x__x / 2);
            }
        }

        /// <summary>
        /// The rectangle is passed once before the point moves and once after. Both the old and the
        /// new area are therefore handed over, and swapping the order would skip the old area.
        /// </summary>
        public void _x_x__xx_____xxxx___xx__(SKPoint point)
        {
            ___x_x_xx_xx__x_x_x____x = true;
            _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___(this, _x___x____x__x_xxxxxx___);
            _x_x__xxxxxxxx___xx___xx = point;
            _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___(this, _x___x____x__x_xxxxxx___);
        }

        /// <summary>
        /// Passes the rectangle at the current point one last time after the flag is cleared.
        /// </summary>
        public void __xx__x_x____x_xx_xxxx_()
        {
            ___x_x_xx_xx__x_x_x____x = false;
            _xxxx___x__x__xx_xx._x______xxx___xxxxxxx___(this, _x___x____x__x_xxxxxx___);
        }

        /// <summary>
        /// Only 1 or -1 is accepted, and any other value throws with the value appended to the
        /// message. Content and its type come from the provider for that direction, and are then
        /// applied to `_xxxx___x__x__xx_xx` between the two calls that surround the exchange.
        /// </summary>
        internal void __xxx____x___xx___xx_xx(int direction)
        {
            if (direction != 1 && direction != -1)
            {
                throw new Exception(_x_x_x__x_xx_x___xx_x_x_("ÝõÔÈÜÞÚå¨¶¶\u0095\u0089Ï\u0080\u009Ciyv:", "S¡\u0085\u001AÍÜ") + direction);
            }
            _x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_("\r==\r\r\u00141\u0011âèúï", ""), false);
            string content = _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___xxx_x_x_xx_x__xx_x___(_xxx_xxxx_xx__x_x__x_xx_, out __xxx_xxxxx_xxxx__xx_x_ contentType, direction);
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.__x__xxx____x__xx_xx__x_(_xxxx___x__x__xx_xx, content, contentType, null, null, false);
            _xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("/\u001B\u001BïïêßóÀÎÜÍ", "ò¡°ÜÙ¬õù"));
        }

        /// <summary>
        /// Returns how many characters of the part fit in `maxWidth`. An empty part or a width of
        /// one pixel or less gives 0, and some kinds of part always report their full length.
        /// </summary>
        internal int _x_xx____xxxx_xxxx_x_xx(_xx_x_xx_x____xxx_xxxxxx part, float maxWidth)
        {
            if (part.____xx_xxx_xx_x__x_xx_x_.Length == 0 || maxWidth <= 1f)
            {
                return 0;
            }
            if (part._____xxx_x_x_xxx__x__ && _xx__xx_x_x__xx_x____)
            {
                return part.____xx_xxx_xx_x__x_xx_x_.Length;
            }
            if (part._x______x______xxx_x__xx || part._xx_x__x_x__xxx____xxxx_)
            {
                return part.____xx_xxx_xx_x__x_xx_x_.Length;
            }
            if (part.___xx__x____xx____x___x_)
            {
                int num = part.____xx_xxx_xx_x__x_xx_x_.Length;
                // Divides the width by the per-character factor times the length, then caps at the
                // length. With length 10, factor 5 and width 100, this gives 100 / 50 = 2.
                return Math.Min(num, (int)(maxWidth / (_xx____x__x___xxx_xxx * (float)num)));
            }
            // The shared paint must be configured the same way as in `__x_x_x____xx_xxx_xx_xx_`,
            // or the break points would not match measured widths.
            ______xxx___xxxx___xxx__.Typeface = Ixlerio.__x_x_____x__xx__x__x_xx._xx___x_____xx___xx__xx._xxx__x_xxx___x_xx____x_._x_x__x___x_xxxxx____xx_(part, __xxxxx_xx_xxxxx____x_x, out bool isOffline, out bool useFakeTypeface, out bool useSkewTypeface);
            ______xxx___xxxx___xxx__.FakeBoldText = useFakeTypeface;
            ______xxx___xxxx___xxx__.TextSkewX = (useSkewTypeface ? _xx_____x_x__x_x_xxx___x._xxx____x_x_x___xxx_xx_ : 0f);
            ______xxx___xxxx___xxx__.TextSize = part._x______xx_x____xxx_xxx_;
            // With spacing, tokens are fitted one at a time, and half a gap is reserved before and
            // after each token. The count rises by one for each token that `BreakText` fits at
            // least one character of, and the loop stops at the first token that fits nothing.
            if (part._xx______x_xx_x______x_x != 0f)
            {
                float num2 = part._xx______x_xx_x______x_x * part._x______xx_x____xxx_xxx_;
                float num3 = maxWidth;
                int num4 = 0;
                foreach (TargetKeyValue item in __x___x__x__xx_x_xx_____(part.____xx_xxx_xx_x__x_xx_x_))
                {
                    string text = part.____xx_xxx_xx_x__x_xx_x_.Substring(item.__x_x___x___xx___xx__x__, item.__x__xxx_xx__xxx_x__x__);
                    num3 -= num2 * 0.5f;
                    if (______xxx___xxxx___xxx__.BreakText(text, num3, out float measured) <= 0)
                    {
                        break;
                    }
                    num4++;
                    num3 -= measured;
                    num3 -= num2 * 0.5f;
                }
                return num4;
            }
            // Without spacing, the count is `BreakText`'s character count over the whole text.
            return (int)______xxx___xxxx___xxx__.BreakText(part.____xx_xxx_xx_x__x_xx_x_, maxWidth);
        }

        /// <summary>
        /// Stores `x` and rebuilds the paint's gradient, which runs from `x` minus a fixed offset
        /// to `x` along the horizontal axis and is clamped outside that range. The old shader is
        /// disposed first because assigning a new one replaces it on the paint.
        /// </summary>
        public void ___________x___xx_x_____(int x)
        {
            _xx_x_xx___x__xxx_xx___x = x;
            SKNativeObject shader = _xx__xxx_xxx_xxxx_x__x.Shader;
            if (shader != null)
            {
                shader.Dispose();
            }
            _xx__xxx_xxx_xxxx_x__x.Shader = SKShader.CreateLinearGradient(new SKPoint((float)(_xx_x_xx___x__xxx_xx___x - _xx_____x_x__x_x_xxx___x._x____x_xxx__x_x___x____), 0f), new SKPoint((float)_xx_x_xx___x__xxx_xx___x, 0f), _x__xx_____xx__x___xx_, null, SKShaderTileMode.Clamp);
        }

        public bool __x_____xxx_x__xxx_x_xx_ { get; set; }

        public bool ____xx_xxxx_xx_xxxxxxx { get; set; }

        public bool ___x__x___x_x____xx_x_x
        {
            get
            {
                return _xxxx___x__x__xx_xx._xxx____x_xxxx__x_xxx_xx;
            }
        }

        /// <summary>
        /// When `__xxxxx__x_x__x__xx_` is set, passes a full-width band from the first position's
        /// line start to the last character of the second position's line. It then passes the
        /// rectangles of two stored positions.
        /// </summary>
        public void _x_x__x_x___xx___xx_x()
        {
            if (_xxx____xx_x_xx__xxxxx.__xxxxx__x_x__x__xx_)
            {
                SKRect s = _x___xxxx__x__xx_xxx___(new _xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_.__x_x_xxx_x_xxxxx__x_xx, 0));
                SKRect sKRect = _x___xxxx__x__xx_xxx___(new _xx___x_xx_x_x__xxxxxxx(_xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____.__x_x_xxx_x_xxxxx__x_xx, ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(_xxx____xx_x_xx__xxxxx._xx_x__x_xx_x_x___x_____.__x_x_xxx_x_xxxxx__x_xx).Length - 1));
                // The band starts at x = 0 and spans `_x__x__x___x__x__x___xxx` horizontally,
                // while its vertical bounds come from the two rectangles.
                SKRect sKRect2 = new SKRect(0f, s.Top, _x__x__x___x__x__x___xxx, sKRect.Bottom);
                _xxxxxx_xxx_xxxx___x___x(sKRect2);
            }
            SKRect s2 = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx._xxxx_x_x_x__xx_____xx);
            SKRect sKRect3 = _x___xxxx__x__xx_xxx___(_xxx____xx_x_xx__xxxxx.__xx_____xx_x_xxx_xxx__x);
            _xxxxxx_xxx_xxxx___x___x(s2);
            _xxxxxx_xxx_xxxx___x___x(sKRect3);
        }
    }
}
