/*
 * Measures and repaints text for a sheet, and moves selected lines up or down within it. Segment
 * widths come from one measuring method. It returns zero for several segment kinds and uses fixed
 * per-size or per-character multiples for others. All other segments are measured with a shared
 * SkiaSharp paint that each call reconfigures from the segment. Whole-segment widths are cached
 * under each segment's key. Line and marker rectangles are passed to invalidation calls so they
 * get redrawn. The two line-move methods bracket their edits between a pair of calls on this
 * sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._xxxxx____xxx_xx_xx_x___;
using Ixlerio.__x___x_______xx_xx__x_;
using Ixlerio.___x__xx_x_x__x__xx_____;
using Ixlerio._x_xxx_____x___x_x_x;
using Ixlerio._xxxx____xx_x_xx_x___x_x_x;
using Ixlerio.___xxx______x_xxxxxxxx___;
using Ixlerio._x_x___xx_xxx_____x_xx_x___;
using Ixlerio.__xx__xxxx_x____xxx__;
using Ixlerio._xxxxx__xxx_x__x_x____.__xxxxx__x_xxx____xxxx_;
using Ixlerio.___xxx________xx_x_____x__;
using Ixlerio.___xxx________xx_xxx___;
using Ixlerio._x___x__xxx_x_x_x____x_x;
using Ixlerio._x_xxxx___xx____x__x;
using Ixlerio._xx___x__x_x___xx_x_x___x;
using Ixlerio._xxx____x_x______x;
using Ixlerio._x__x_____xx___xx_x__;
using Ixlerio._x__x__xx_xxx_xx___x_x;
using Ixlerio.____xxxx_xxx_xxx__xx;
using Ixlerio.__x_x_xx_x__xx_x_x___x;
using Ixlerio.__xxx_xx___xx_x_____;
using Ixlerio._______xx_xx_x__xxx__;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using WelreLio;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_;

public partial class _x____xxxxxx__xx_xxxx__x : IIxlerioSheet, IDisposable {
    /// <summary>
    /// Passes four of this sheet's methods to other objects: two go in as frame handlers and two as
    /// actions. None of them runs here.
    /// </summary>
    public void ___xxxxx_x_xx____x__x__() {
        _x_xxx__x_xx_xx__x_x_x.RegisterFrameHandler(new EventHandler(_x_x_xx__xxx__xxxxx____));
        _x_xxx__x_xx_xx__x_x_x.RegisterFrameHandler(new EventHandler(_xx_xxx__x__x_x___xxxx_x));
        _x__x_x_xx_xxxx___xx__xx._xx__xx__xx___xxxxxx__xx(new Action(__xx__x_xxx__x__xxxx));
        __xxx_xxx__xxx____x__x._x___xx_____x_x__x__xx_x(new Action(__xxx_x___x_xxx_____x_xx));
    }

    /// <summary>
    /// Invalidates each line from firstLine to lastLine inclusive, at full line height. Nothing is
    /// invalidated when firstLine is greater than lastLine.
    /// </summary>
    internal void _xxxx_x__xxxxx_x_x__xxxx(int firstLine, int lastLine) {
        for (int line = firstLine; line <= lastLine; line++) {
            _xxxx_x__xxxxx_x_x__xxxx(line, false);
        }
    }

    internal void _xxxx_x__xxxxx_x_x__xxxx(int line, bool toHeader, float extra = 0f) {
        // Does nothing at all while this flag is false.
        if (!_xx_x__x__xxx_xx__x_) {
            return;
        }
        if (line >= ___xx___x_xx_xx_x_xx___.___x____xxxx__xx_xx_) {
            line = ___xx___x_xx_xx_x_xx___.___x____xxxx__xx_xx_ - 1;
        }
        float top = _xxx___x_____xx_x___xx_._x_x_x__xxxxx_xxxx_x_x_x(line);
        // With toHeader the bottom is a fixed value plus extra, whatever the top is. Otherwise it
        // is top plus line height plus spacing plus extra: top 100, height 20, spacing 4, extra 0
        // gives 124.
        float bottom = (toHeader ? (____x_xx__xxx_x__xx___x + extra) : (top + _xxx___x_____xx_x___xx_.____x__xx_xxx__x_x____x(line) + _xxx_xx__xx_x____xxxxxxx + extra));
        // Shifts top and bottom by the same vertical offset, so the rectangle's height is
        // unchanged.
        _xxxx_x__xxxxx_x_x__xxxx(new SKRect(_x____xxx___x_x___x___, top + _xxxx_xx____x_xx___x__xx, _xx____x___x_xx__x + _x____xxx___x_x___x___, bottom + _xxxx_xx____x_xx___x__xx));
    }

    /// <summary>
    /// Adds up the full width of every segment of the line, since each segment is measured with the
    /// default charCount of -1.
    /// </summary>
    internal float _____x_xxxx___xx__x____(_x___xx___xx____xxxx_ line, int index) {
        float total = 0f;
        foreach (_____x_xxxxxx____x___xx_ segment in line.__x__x___xx_x_x___xx__()) {
            float width = ___xx__xx____xx_xx___x(segment, line);
            total += width;
        }
        return total;
    }

    /// <summary>
    /// Returns the width of the whole segment when charCount is -1, or of its first charCount
    /// characters. Only whole-segment results can be read from or written to the cache.
    /// </summary>
    internal float ___xx__xx____xx_xx___x(_____x_xxxxxx____x___xx_ segment, _x___xx___xx____xxxx_ line, int charCount = -1) {
        if (segment._xxxx_xx__xx_xxxx_x_x.Length == 0 || charCount == 0) {
            return 0f;
        }
        // Zero width when the segment flag is set together with either the sheet-wide flag or the
        // segment's own second flag.
        if (segment.__x_xxx___xxxxx___x___x && (_x__xx_x_____xxx___x_x_ || segment._xx_x_________xxx_xxx__x)) {
            return 0f;
        }
        if (segment.____xx_x___x__x_xx) {
            return 0f;
        }
        if (segment._x_xx_xxxx_x__x_xxxxx_xx) {
            return 0f;
        }
        if (segment.___x_xx_x_xxxxx_xxx_) {
            return 0f;
        }
        if (segment.__x__xxx_xx___xxxx_xx___) {
            return 0f;
        }
        if (segment._xxx___x__x__xxxxxx_xx__) {
            return 0f;
        }
        if (segment.__x_x_x_x_x_xxx__xxx_xx_) {
            // For this kind a partial measurement is turned into a whole one, so the result below
            // is always for the full text and may be cached.
            charCount = -1;
        }
        if (charCount > segment._xxxx_xx__xx_xxxx_x_x.Length) {
            // An over-long charCount is reported with code 944 and clamped to the text length: 12
            // on an 8-character text measures 8. Because the clamped value is not -1, that result
            // is not cached.
            __xx__x_xx_x__xxx_xxx__x._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx___xxx___x___x__x_x_("áÎ¶¤²¹«\u0083¬\u0080Û", "èq\u0080ÚðI") + $"{charCount}" + _xxx___xxx___x___x__x_x_("", "bÖÎÙÁ`õbî\u000E{") + $"{segment._xxxx_xx__xx_xxxx_x_x.Length}" + _xxx___xxx___x___x__x_x_("I\u0016\u0018\u000C¥", "") + segment._xxxx_xx__xx_xxxx_x_x), 944);
            charCount = segment._xxxx_xx__xx_xxxx_x_x.Length;
        }
        // For this kind the segment's own measurer supplies the width. charCount and the cache
        // play no part in it.
        if (segment._x_________xxx_xxx_xxxxx) {
            Ixlerio.___xxx________xx_xxx___.___xxx_x_x___xx_x___x_x measurer = segment._xx_xx_x__xx____x___x_x_;
            float availableWidth = line.___x__xxx_x__x_x_xx_xx;
            int? lineLimit = line.__x__xxx___x_xx_________;
            int index;
            // The two branches differ only in passing the line limit as a float or as null
            // alongside the available width and the segment size.
            if (lineLimit.HasValue) {
                int limitValue = lineLimit.GetValueOrDefault();
                float? limit = limitValue;
                index = measurer._xx____x____xx_x_x_x_x__(availableWidth, limit, segment._x____x_xx_xxx___xxx_);
            } else {
                float? limit = default(float?);
                index = measurer._xx____x____xx_x_x_x_x__(availableWidth, limit, segment._x____x_xx_xxx___xxx_);
            }
            return segment._xx_xx_x__xx____x___x_x_._____xx_xxxx__x_x__xx_xx(index);
        }
        if (segment.___xxx_x_x_x_x_xx____) {
            // Width scales with the segment size alone, not with its text.
            return segment._x____x_xx_xxx___xxx_ * SheetMetrics.___x___xxxx_x_xxxxxx___;
        }
        if (segment._x_x_x_x__xx_x___) {
            return 0f;
        }
        if (segment.___x__xxx_xxx_xx___xxx || segment._xx_x_xxxxx_x_xx__xx__x) {
            return 0f;
        }
        if (segment.___xx_x________x_xxx____) {
            // Like the case above, this width is the segment size times a constant.
            return segment._x____x_xx_xxx___xxx_ * SheetMetrics._x__x__x_xxx___xxxxxxx;
        }
        string cacheKey = segment.__x__xxx_x_______x_x_x_x;
        float cachedWidth;
        // The cache is consulted only for whole-segment measurements and only when the layout
        // object exists.
        if (charCount == -1 && _xxx___x_____xx_x___xx_ != null && _xxx___x_____xx_x___xx_.__x_xxx_xxx_x___xx_xx___.__x_x_x_x_xxx__x_xx__x__(cacheKey, out cachedWidth)) {
            return cachedWidth;
        }
        float width;
        bool notCacheable = false;
        // Width grows linearly with character count: a per-character width times the count times a
        // constant. Five characters give five times the single-character width.
        if (segment.__xxx__x_____x___xx__xx) {
            int count = ((charCount == -1) ? segment._xxxx_xx__xx_xxxx_x_x.Length : charCount);
            width = _____xx_xxx________x__x * count * SheetMetrics.__x_xxx__xxx_____xxxxx__;
        } else if (segment.___x_x__xx__x_xx_xxx_x) {
            int count = ((charCount == -1) ? segment._xxxx_xx__xx_xxxx_x_x.Length : charCount);
            width = segment.____x__xx_xx_xx__x_xxx__ * count * SheetMetrics.____x___x__xxx___x_xxx_;
        } else {
            string text = segment._xxxx_xx__xx_xxxx_x_x;
            // Text is passed through a static transform before measuring. Partial measurement
            // transforms only the first charCount characters. The paint method can mark the result
            // as not cacheable.
            width = _xxxxx_x_____x__x_x_((charCount == -1) ? __x_x_xxxxx___xx__x_x__x.______xx_xxx_xx_xx_x__(text) : __x_x_xxxxx___xx__x_x__x.______xx_xxx_xx_xx_x__(text.Substring(0, charCount)), segment, out notCacheable, _xx__xxx__x_x_x_x_xx_x_x);
            // Padding counts on both sides for a whole segment but only once for a partial one:
            // padding 3 adds 6 in full and 3 for a prefix.
            float padding = segment.___xxx_x___xx_x_x___x__x * 2f;
            if (charCount >= 0 && charCount < text.Length) {
                padding /= 2f;
            }
            if (segment.__x_x_x_x_x_xxx__xxx_xx_) {
                // Adjusts the measured width using the segment size rounded to an integer. This
                // happens before padding is added.
                width = _x_xxx__x_xx_xx__x_x_x._____x_xxxxx_xx_x_x___x_(width, (int)Math.Round(segment._x____x_xx_xxx___xxx_));
            }
            width += padding;
        }
        // Stores only whole-segment widths that the paint measurement did not flag.
        if (charCount == -1 && !notCacheable) {
            _xxx___x_____xx_x___xx_?.__x_xxx_xxx_x___xx_xx___.____xx______x_(cacheKey, width);
        }
        return width;
    }

    /// <summary>
    /// Splits text into ordered units. The first scanner's ranges become Ruby units. The second
    /// scanner runs on a copy with those ranges blanked, and its ranges become Breakable units.
    /// Every remaining position becomes a Single unit, with a surrogate pair kept as one unit of
    /// length 2.
    /// </summary>
    public static List<WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_> ______x_xxx_x__x_____xx(string text) {
        List<WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_> result = new List<WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_>();
        // chars is the working copy that gets blanked, and covered marks positions already claimed
        // by a range.
        char[] chars = text.ToCharArray();
        bool[] covered = new bool[chars.Length];
        WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xx_xxx____x_x____xxx_.__xxx______________x_xx_(text, delegate(int start, int length)
        {
            result.Add(new WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_
            {
                _xxx_xxxxxx_x_x_x_x_x_x_ = WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_._x_xx_xxx__xxx_xx____xxx.
                    Ruby,
                _xxx_____x______xx = start,
                _xxx_x_xxx_x_____x___xxx = length
            });
            for (int i = start; i < start + length; i++)
            {
                // Blanking claimed characters with spaces keeps the second scanner from matching
                // inside a Ruby range.
                chars[i] = ' ';
                covered[i] = true;
            }
        });
        // Rebuilds text from the blanked copy so the second scan and the surrogate check both see
        // the blanked characters.
        text = new string(chars);
        WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xx_xxx____x_x____xxx_._______x_x_xx__x_xx__(text, delegate(int start, int length)
        {
            result.Add(new WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_
            {
                _xxx_xxxxxx_x_x_x_x_x_x_ = WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_._x_xx_xxx__xxx_xx____xxx.
                    Breakable,
                _xxx_____x______xx = start,
                _xxx_x_xxx_x_____x___xxx = length
            });
            for (int j = start; j < start + length; j++)
            {
                chars[j] = ' ';
                covered[j] = true;
            }
        });
        int index = 0;
        while (index < chars.Length)
        {
            if (covered[index])
            {
                index++;
                continue;
            }
            // A pair is only considered when the next position is unclaimed, so a two-character
            // unit never overlaps a scanned range.
            if (index + 1 < chars.Length && !covered[index + 1])
            {
                _ = chars[index + 1];
                // Checks that index and index + 1 form a high and low surrogate. A lone surrogate
                // falls through and becomes a length-1 unit.
                if (char.IsSurrogatePair(text, index))
                {
                    result.Add(new WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_
                    {
                        _xxx_xxxxxx_x_x_x_x_x_x_ = WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_._x_xx_xxx__xxx_xx____xxx.
                            Single,
                        _xxx_____x______xx = index,
                        _xxx_x_xxx_x_____x___xxx = 2
                    });
                    index += 2;
                    continue;
                }
            }
            result.Add(new WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_
            {
                _xxx_xxxxxx_x_x_x_x_x_x_ = WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_._x_xx_xxx__xxx_xx____xxx.
                    Single,
                _xxx_____x______xx = index,
                _xxx_x_xxx_x_____x___xxx = 1
            });
            index++;
        }
        // Ranges were collected scanner by scanner, so this sort puts all units in order of their
        // start offset.
        result.Sort((WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_ first, WelreLio._x___x__xxx_x_x_x____x_x.____xxxxxxxx_x__xxx_x_.__xxx_xxxxx__x__xxx_xxx_ second) => first._xxx_____x______xx - second._xxx_____x______xx);
        return result;
    }

    /// <summary>
    /// Configures the shared paint's typeface, fake bold, skew and size from the segment before
    /// measuring. These settings stay on the paint after the call returns.
    /// </summary>
    public float _xxxxx_x_____x__x_x_(string text, _____x_xxxxxx____x___xx_ segment, out bool notCacheable, int maxWidth = -1) {
        __x_xx__xx____x__xxx__xx.Typeface = Ixlerio._xxxxx__xxx_x__x_x____.__xxxxx__x_xxx____xxxx_.___xxx____x_x__xxxx_x_x._xx_xxx__x_____xxx____x_(segment, ______xxxx___x___x_x____, out notCacheable, out var isFakeBoldText, out var isSkewX);
        __x_xx__xx____x__xxx__xx.FakeBoldText = isFakeBoldText;
        __x_xx__xx____x__xxx__xx.TextSkewX = (isSkewX ? SheetMetrics._xxxx_x___xxxx___xxxxx_ : 0f);
        __x_xx__xx____x__xxx__xx.TextSize = segment._x____x_xx_xxx___xxx_;
        if (maxWidth > 0) {
            // Cuts the text to an estimated character count of maxWidth / (0.4 × x-height). With
            // an x-height of 10 and maxWidth 200, at most 50 characters are kept.
            int maxChars = (int)((float)maxWidth / (__x_xx__xx____x__xxx__xx.FontMetrics.XHeight * 0.4f));
            if (text.Length > maxChars) {
                text = text.Remove(maxChars);
            }
        }
        // A drawing setting selects between SkiaSharp's MeasureText and a separate measuring call
        // on the same paint.
        float width = ((!EditorDrawingSettings._x__x_xx_xx_x_xxxxx__xx) ? __x_xx__xx____x__xxx__xx.MeasureText(text) : WelreLio._x___x__xxx_x_x_x____x_x._____x____xx__xx_x_x___.__x_x_xx_x_____xx_xxxx_x(__x_xx__xx____x__xxx__xx, text));
        if (segment._x__xx___x_xx__xx_x_x__ != 0f) {
            // Adds spacing per unit from the splitter: size × unit count × factor. Size 12, 5
            // units and factor 0.1 add 6.
            width += segment._x____x_xx_xxx___xxx_ * (float)______x_xxx_x__x_____xx(text).Count * segment._x__xx___x_xx__xx_x_x__;
        }
        return width;
    }

    /// <summary>
    /// Set true when the point is placed and false when it is cleared; only the two methods below
    /// change it.
    /// </summary>
    public bool _x_x__x__xxx_x_xxxxx___x { get; private set; }

    private SKRect ___x_x_xx_x_xx__x___ {
        get {
            // A rectangle centred on the stored point, with a constant horizontal half-width and
            // half of a spacing value vertically.
            return new SKRect(_xx_x__x_xxxxxxxxxxxxx_.X - SheetMetrics._xxxx_xx_x__x___x__x_xx, _xx_x__x_xxxxxxxxxxxxx_.Y - (float)(_xxx_xx__xx_x____xxxxxxx / 2), _xx_x__x_xxxxxxxxxxxxx_.X + SheetMetrics._xxxx_xx_x__x___x__x_xx, _xx_x__x_xxxxxxxxxxxxx_.Y + (float)(_xxx_xx__xx_x____xxxxxxx / 2));
        }
    }

    /// <summary>
    /// Invalidates the rectangle before and after moving the point. Because the rectangle is
    /// computed from the point, both the old and the new area are redrawn.
    /// </summary>
    public void _x_x__xxx__x__xxx_____x_(SKPoint point) {
        _x_x__x__xxx_x_xxxxx___x = true;
        _xx_xx_xxxx__x_x_x_x_x_._xx_x_xxxxxx___xx____x(this, ___x_x_xx_x_xx__x___);
        _xx_x__x_xxxxxxxxxxxxx_ = point;
        _xx_xx_xxxx__x_x_x_x_x_._xx_x_xxxxxx___xx____x(this, ___x_x_xx_x_xx__x___);
    }

    /// <summary>
    /// The point itself keeps its last value; only the flag and a redraw of its area change.
    /// </summary>
    public void _xx_____xx_xxxx_x______x() {
        _x_x__x__xxx_x_xxxxx___x = false;
        _xx_xx_xxxx__x_x_x_x_x_._xx_x_xxxxxx___xx____x(this, ___x_x_xx_x_xx__x___);
    }

    internal void _xxxx_x__x__x_xx_xxxx_x(int direction) {
        // Any direction other than 1 or -1 throws before anything is changed.
        if (direction != 1 && direction != -1) {
            throw new Exception(_xxx___xxx___x___x__x_x_("", "") + $"{direction}");
        }
        __xxxxx_xxx_____x__x___x(_xxx___xxx___x___x__x_x_("", "c\u0007\u0004{"), false);
        // Works out text and a target sheet from the current selection and direction, then applies
        // them through a second call. The calls before and after bracket this step.
        string text = _xx_xx_xxxx__x_x_x_x_x_._xxxx__x_x__xxxx_xx_xx_x.__x_xxx__xxx_______x__(____xxxxxxxx_x_xxxx_xx__, out var targetSheet, direction);
        _xx_xx_xxxx__x_x_x_x_x_._xxxx__x_x__xxxx_xx_xx_x._x____x_xx_x___x_xxx_xxx(_xx_xx_xxxx__x_x_x_x_x_, text, targetSheet, null, null, false);
        __x___xx_____x__x_xx_xxx(_xxx___xxx___x___x__x_x_("7\u0013ãç÷ò×ËÈÖÔµ", "qyCFPî\u0004¦î¹¤"));
    }

    /// <summary>
    /// Swaps the selected block of lines with the neighbouring line in the given direction, staying
    /// inside one sheet's header-to-footer range.
    /// </summary>
    internal void ___xx__x___________x_x__(int direction) {
        if (direction != 1 && direction != -1) {
            throw new Exception(_xxx___xxx___x___x__x_x_("", "â|3À:ÉDö;\u0012\u0018ª(") + $"{direction}");
        }
        int firstLine = ____xxxxxxxx_x_xxxx_xx__.Start._x_x__xxx___xx____xxx_x;
        int lastLine = ____xxxxxxxx_x_xxxx_xx__.End._x_x__xxx___xx____xxx_x;
        Guid firstSheet = ___xx___x_xx_xx_x_xx___._____xx__x__x__x__xxx__x(firstLine);
        Guid lastSheet = ___xx___x_xx_xx_x_xx___._____xx__x__x__x__xxx__x(lastLine);
        // A selection that spans two sheets throws instead of moving.
        if (firstSheet != lastSheet) {
            throw new Exception(_xxx___xxx___x___x__x_x_("2\u0019\u0011èâà»ÏÆÆÒ\u009E²¤¶´Á\u009B\u008A\u009A\u0098fxzuO\u0008FX^(>6<\u0013G\u0003\0\u0010÷ãáôú\u0086ÞÑØ¶\u00A0¿¹\u00AD", ""));
        }
        lastLine = _xx_xx_xxxx__x_x_x_x_x_._xxxx__x_x__xx_xxx_x_x__(lastLine);
        Ixlerio.TextModel.TextPosition header, footer;
        ___xx___x_xx_xx_x_xx___._xx_x___x____xxxxxxx_(firstSheet, false, out header, out footer);
        // Moving up from the header line or above, or down from the footer line or below, returns
        // without starting the bracketed edit.
        if (direction == -1 && firstLine <= header._x_x__xxx___xx____xxx_x) {
            return;
        }
        if (direction == 1 && lastLine >= footer._x_x__xxx___xx____xxx_x) {
            return;
        }
        __xxxxx_xxx_____x__x___x(_xxx___xxx___x___x__x_x_("g^NZ\n$:>\u0011", "²s6Í\u009A "), false);
        int targetLine;
        int otherLine;
        Ixlerio.TextModel.TextPosition targetSegment;
        // Every selected line for which the check holds gets the action applied before the
        // selection is reset.
        for (int i = firstLine; i <= lastLine; i++) {
            if (_xx_xx_xxxx__x_x_x_x_x_._x__xxx__x___x_x__x__x_(i)) {
                _xx_xx_xxxx__x_x_x_x_x_.__xxx_x_x____x__x_x____(i, false);
            }
        }
        _xx_xx_xxxx__x_x_x_x_x_.SetSelection(___xx___x_xx_xx_x_xx___.__x__x_xx____x__xx__x__(firstLine), ___xx___x_xx_xx_x_xx___.__x__xxxx____xx_xxx(lastLine), false);
        if (direction == -1) {
            targetLine = firstLine - 1;
            otherLine = lastLine;
            targetSegment = ___xx___x_xx_xx_x_xx___.__x__x_xx____x__xx__x__(targetLine);
        } else {
            targetLine = lastLine + 1;
            otherLine = firstLine;
            targetSegment = ___xx___x_xx_xx_x_xx___.__x__xxxx____xx_xxx(targetLine - 1);
        }
        if (_xx_xx_xxxx__x_x_x_x_x_._x__xxx__x___x_x__x__x_(targetLine)) {
            _xx_xx_xxxx__x_x_x_x_x_.__xxx_x_x____x__x_x____(targetLine, false);
        } else if (_xx_xx_xxxx__x_x_x_x_x_._xx____xx_x_xxxxxx___xx_(targetLine, false)) {
            for (int j = targetLine - 1; j >= header._x_x__xxx___xx____xxx_x; j--) {
                if (_xx_xx_xxxx__x_x_x_x_x_._x__xxx__x___x_x__x__x_(j)) {
                    _xx_xx_xxxx__x_x_x_x_x_.__xxx_x_x____x__x_x____(j, false);
                }
                if (!_xx_xx_xxxx__x_x_x_x_x_._xx____xx_x_xxxxxx___xx_(j, false)) {
                    break;
                }
            }
        }
        // The target's text is read before it is removed. The removal covers one character more
        // than that text.
        string targetText = ___xx___x_xx_xx_x_xx___._xxx_xx_x_xx_x_xx____x_x(targetLine);
        bool firstFlag;
        ___xx___x_xx_xx_x_xx___._xxx_xx_x_x_x_xx__xxxx_x(targetSegment, targetText.Length + 1, ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx, _x__xxxx_xx___x__xx___x_, out firstFlag);
        bool secondFlag;
        Ixlerio.TextModel.TextPosition insertSegment;
        // Reinserts the removed text at the opposite end of the block. When that line is the
        // footer, the text goes at the end of the preceding line and the selection end is moved to
        // the insertion point.
        if (otherLine != footer._x_x__xxx___xx____xxx_x) {
            insertSegment = ___xx___x_xx_xx_x_xx___.__x__x_xx____x__xx__x__(otherLine);
            ___xx___x_xx_xx_x_xx___._x_x_xxxxxxx____xxx____(insertSegment, targetText + _xxx___xxx___x___x__x_x_("X", "ç\u0003üj"), ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx, ____xxxxxxxx_x_xxxx_xx__, out firstFlag, out secondFlag, false, false);
        } else {
            insertSegment = ___xx___x_xx_xx_x_xx___.__x__xxxx____xx_xxx(otherLine - 1);
            ___xx___x_xx_xx_x_xx___._x_x_xxxxxxx____xxx____(insertSegment, _xxx___xxx___x___x__x_x_("ò", "") + targetText, ___xx_____x_x_xx___x_xx_._xxxxx_xx_xx____x_____xx, ____xxxxxxxx_x_xxxx_xx__, out secondFlag, out firstFlag, false, false);
            _xx_xx_xxxx__x_x_x_x_x_.SetSelection(_xx_xx_xxxx__x_x_x_x_x_.Selection.Start, insertSegment, false);
        }
        if (direction == 1) {
            // Moving down shifts the selection start past the reinserted text plus one character,
            // so the selection again covers only the moved block.
            _xx_xx_xxxx__x_x_x_x_x_.SetSelection(___xx___x_xx_xx_x_xx___.OffsetPosition(insertSegment, targetText.Length + 1, false), _xx_xx_xxxx__x_x_x_x_x_.Selection.End, false);
        }
        // The closing call comes only after the selection has been finalised.
        _xx_xx_xxxx__x_x_x_x_x_._x_xxxxxx___x_x__x_x_xx_();
        __x___xx_____x__x_xx_xxx(_xxx___xxx___x___x__x_x_("D\u007Fa{iE]_2", "¾ìF\u0017f®èòVÎ¹s\u0099"));
    }
}
