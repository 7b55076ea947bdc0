/*
 * Builds nested ranges from a token list, attaches style data to them, then restyles elements
 * whose position falls inside those ranges. The constructor creates a root range over the whole
 * length and opens and closes child ranges from paired tokens. It then gives each style token to
 * the newest range that contains it. Apply walks the ranges in creation order, so an inner range,
 * added after its parent, overrides the parent. Positions are measured relative to the caller's
 * offset, and ranges are half-open.
 */
using Ixlerio.____xxxxxx__x___x__x___;
using SkiaSharp;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public class StyleRangeMap
{
    /// <summary>
    /// Kept in the order the ranges opened, with the root always at index 0.
    /// </summary>
    private List<StyleRange> ranges =
            new List<StyleRange>();

    public StyleRangeMap(List<_x_x______x_xxxxxxxx_x__> tokens, int offset, int length)
    {
        int depth = 0;

        // The root covers 0 to length, so style tokens outside any pair still have a range to go
        // to.
        var range = new StyleRange(0, length, 0);
        ranges.Add(range);

        Stack<StyleRange> openRanges = new Stack<StyleRange>();

        foreach (_x_x______x_xxxxxxxx_x__ token in tokens)
        {
            if (token._xxx__x_xx_xxx__xxx_xx == _x__x_xxxx__x___x_x_xx_._x________xx_x_x_xxxxxx_ &&
                    token.___x_x_x_xxx_____x_x_xx_)
            {
                depth++;

                // End stays -1 until the matching close token arrives, so a range that is never
                // closed matches no position.
                range = new StyleRange(token.___xx__xxx_xxxxxx_xxxx - offset,
                    -1, depth);
                ranges.Add(range);
                openRanges.Push(range);

            }
            else if (token._xxx__x_xx_xxx__xxx_xx == _x__x_xxxx__x___x_x_xx_._xx___x____xxx_xx___xx_x &&
                     token.___x_x_x_xxx_____x_x_xx_)
            {
                depth--;

                // The stack pairs each close with the latest open, so tokens must nest properly. A
                // close with nothing open makes Pop throw InvalidOperationException.
                range = openRanges.Pop();
                range.End = token.___xx__xxx_xxxxxx_xxxx -
                                                               offset;
            }
        }

        foreach (_x_x______x_xxxxxxxx_x__ styleToken in tokens)
        {
            if (styleToken._xxx__x_xx_xxx__xxx_xx == _x__x_xxxx__x___x_x_xx_._____x_x__x___xx_x_x_x &&
                    styleToken.___x_x_x_xxx_____x_x_xx_)
            {
                // The search runs backward so the most recently opened containing range wins. For
                // example, with offset 10, a range opened at 15 and closed at 22 spans 5 to 12. A
                // style token at 18 maps to 8 and lands in it, while one at 22 maps to 12 and
                // falls to an enclosing range.
                for (depth = ranges.Count - 1; depth >= 0;
                        depth--)
                {
                    range = ranges[depth];
                    if (range.Start <=
                            styleToken.___xx__xxx_xxxxxx_xxxx - offset &&
                            range.End >
                            styleToken.___xx__xxx_xxxxxx_xxxx - offset)
                    {
                        _xxxx_xxx___xxxx____x__x._xxxx___x_x_x_x_____xx_(range.Style,
                                styleToken._xx_x___x_xxxxxxx__x);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies the style of every range that contains the element's position onto the element.
    /// </summary>
    internal void Apply(___x_____xx_xxxxxx___xx element, int offset)
    {
        // Some elements are skipped entirely, based on a flag on the element or on a member of it,
        // combined with a decoded one-character comparison.
        if (element.__xx_xxxxxxxxxxx_xxx____ ||
                (element._xxxxxx_xxxx__xx__xxxxx_ != null &&
                    element._xxxxxx_xxxx__xx__xxxxx_.__xx_xxxxxxxxxxx_xxx____ &&
                    element.____xx__xx__x_x_xx___xx == Decode(
                    "`", "")))
        {
            return;
        }

        foreach (StyleRange range in ranges)
        {
            if (range.Start <=
                    element.____x_xx___xx____xx__x_.___xx______xx__xx_xx_xx_ -
                    offset &&
                    range.End >
                    element.____x_xx___xx____xx__x_.___xx______xx__xx_xx_xx_ -
                    offset)
            {
                SpanStyle style = range.Style;

                // Colours never set stay at their default, which equals SKColor.Empty, so such
                // ranges leave the colour unchanged.
                if (style.Color != SKColor.Empty)
                {
                    element.___xxxxx__x_____xx______ =
                        style.Color;

                    // When this flag is set, the new colour keeps the element's existing alpha;
                    // otherwise the whole colour, alpha included, is replaced.
                    if (element._x____xx_x_xx__x_xxx)
                    {
                        element._x_x___xx_x____x__x____ =
                            style.Color.WithAlpha(
                                element._x_x___xx_x____x__x____.Alpha);
                    }
                    else
                    {
                        element._x_x___xx_x____x__x____ =
                            style.Color;
                    }
                }

                if (style.BackgroundColor != SKColor.Empty)
                {
                    element.__xx_xxxx_x__xxx_xxxxxx_ = style.BackgroundColor;
                    element.___x___x__x__xxx_x_x = style.BackgroundColor;
                }

                if (element._xxxxx_xxx__x__xxxxx_)
                {
                    // Parse throws if the stored text lacks the formula prefix. The stored value
                    // is rewritten through FileManagerShell only when the colour differs.
                    FormulaData formula =
                        FormulaData.Parse(
                            element.__x_x__x_x_______x____x
                                .____x____xxxxx__xxx___x);
                    if (formula.Color != element._x_x___xx_x____x__x____)
                    {
                        formula.Color = element._x_x___xx_x____x__x____;
                        element.__x_x__x_x_______x____x =
                            FileManagerShell.____x___xx_x__xx____xx_
                                .____xxxxxxxx_x_____x___x(formula.Serialized, null);
                    }
                }

                // Font settings apply only when the flag tested for alpha above is clear.
                if (!element._x____xx_x_xx__x_xxx)
                {
                    if (style.FontFamily != null)
                    {
                        // A leading marker character is removed before the family is used, and it
                        // also sets a flag on the element.
                        if (style.FontFamily.StartsWith(
                                Decode("Ç", "*$ðªqV5r")))
                        {
                            element._x_x___x___xx_xxx__x_x_ =
                                style.FontFamily.Substring(1);
                            element.______xxxx____xxx___xx__ =
                                style.FontFamily.Substring(1);
                            element._x_x__x_xx___x_x_x_xx_ = true;
                        }
                        else
                        {
                            element._x_x___x___xx_xxx__x_x_ =
                                style.FontFamily;
                            element.______xxxx____xxx___xx__ =
                                style.FontFamily;
                        }
                    }

                    if (style.FontSize != null)
                    {
                        element.__x__xxx__xx_____xx_xx__ =
                            style.FontSize;
                        float scale;
                        // Both branches parse the numeric part with the invariant culture. The
                        // size is multiplied, not replaced, so overlapping ranges compound: scales
                        // of 2 then 1.5 give 3 times the size, while the stored factor ends at
                        // 1.5.
                        if (style.FontSize.EndsWith(
                                Decode("µº", "Ý_e.)_`")) &&
                                float.TryParse(
                                    style.FontSize.Substring(0,
                                        style.FontSize.Length - 2),
                                    System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture,
                                    out scale))
                        {
                            element.__xx___x___x_x_x__x_xx_ *= scale;
                            element.__xxxxxx_xx__x_xxxxxxx = scale;
                        }

                        float percent;
                        if (style.FontSize.EndsWith(
                                Decode("¡", "èM|Ñ¿k\u001B")) &&
                                float.TryParse(
                                    style.FontSize.Substring(0,
                                        style.FontSize.Length - 1),
                                    System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture,
                                    out percent))
                        {
                            // A value of 150 here multiplies the size by 1.5.
                            element.__xx___x___x_x_x__x_xx_ *= percent / 100f;
                            element.__xxxxxx_xx__x_xxxxxxx = percent / 100f;
                        }
                    }
                }
            }
        }
    }

    private static string Decode(string data, string key)
    {
        char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed) + i*7)%255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Half-open bounds relative to the offset, together with the nesting depth and the style
    /// collected for the range.
    /// </summary>
    private class StyleRange
    {
        public int Start;
        public int End;
        public int Depth;
        public SpanStyle Style;

        public StyleRange(int start, int end, int depth)
        {
            Start = start;
            End = end;
            Depth = depth;
            Style = new SpanStyle();
        }
    }
}
