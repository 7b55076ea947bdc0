/*
 * Turns a token stream into nested style ranges and applies them to elements by position. The
 * constructor creates a root range over the whole length, opens a range at each opening token and
 * closes it at the matching closing token using a stack. It then hands each style-carrying token's
 * fields to the innermost range that contains it. Apply copies colors, source and size from every
 * range covering an element, and rewrites the element's expression format when its color changes.
 * Both shift positions by an offset, so they must use the same base.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{ 
    public class StylePatternParser
    {
        /// <summary>
        /// Ranges are kept in opening order, root first, which both the backward search and Apply's
        /// override order rely on.
        /// </summary>
        List<StyleRange> ranges = new List<StyleRange>();

        public StylePatternParser(List<____x_x__x_x__xxxx_xxx_x> tokens, int offset, int length)
        {
            int depth = 0;

            // The root range has depth 0 and spans [0, length), so styles outside any tag attach
            // to it.
            StyleRange range = new StylePatternParser.StyleRange(0, length, 0);
            ranges.Add(range);
            Stack<StylePatternParser.StyleRange> openRanges = new Stack<StylePatternParser.StyleRange>();

            foreach(____x_x__x_x__xxxx_xxx_x token in tokens)
            {
                if (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___._xxxxx_xx__________xx___ && !token.__xx_xx__xx_____xx_)
                {
                    depth++;
                    // End stays -1 until the closing token arrives, so a range that is never
                    // closed never contains any position.
                    range = new StylePatternParser.StyleRange(token.____x__x___x__x_x__xx_ - offset, -1, depth);
                    ranges.Add(range);
                    openRanges.Push(range);
                }
                else
                if (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___._x_x__x_x____x_xxx_x__ && token.__xx_xx__xx_____xx_)
                {
                    depth--;
                    // A closing token pairs with the most recently opened range; a closing token
                    // with nothing open makes Pop throw InvalidOperationException.
                    range = openRanges.Pop();
                    range.End = token.____x__x___x__x_x__xx_ - offset;
                }
            }

            // look backwards through list, to find the last element first (serves as the parent)
            foreach (____x_x__x_x__xxxx_xxx_x token in tokens)
            {
                if (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___.__xxx_x_xx_x_x_x___xxxx_ && token.__xx_xx__xx_____xx_)
                {
                    // Walking back from the last-opened range finds the innermost container. With
                    // root [0,100), A [10,50) and B [20,30), a token at 25 lands in B, while one
                    // at 30 falls to A because B's end is exclusive.
                    for (int x = ranges.Count - 1; x >= 0; x--)
                    {
                        range = ranges[x];
                        // fits within tags, inclusive of start, but exclusive of end, as elements at the same spot can share style attributes.
                        if (range.Start <= token.____x__x___x__x_x__xx_ - offset &&
                            range.End > token.____x__x___x__x_x__xx_ - offset)
                        {
                            // add the style fields of this tag, to the parent's matched list
                            _xxx_____xx____x____x_x._xx____x_x__xx__x_x_xxx_(range.Style, token._____x_x___x____xxxxxxx);
                            // this should be it for this tag
                            break;
                        }
                    }
                }
            }
        }

        internal void Apply(Ixlerio.______xxxx_xx__xx_x____.___xx__x__x_x_xxx_xxxx__ element, int offset)
        {
            // The element is skipped when its first flag is set, or when the object in its
            // nullable field also has that flag and the element's text equals a decoded
            // one-character string.
            if (element.__xx__x_xxxx_xx_x___xx_ || 
                element.__x_xxxx_x_x_x__x_x__x_x != null && 
                element.__x_xxxx_x_x_x__x_x__x_x.__xx__x_xxxx_xx_x___xx_ && 
                element._xxx__xx_x______x_x_x_ == Decode("\u0007", "ºø\u0005n¢\u009DÍDGS}v")) return;

            // Ranges run outer to inner in opening order, so an inner range's settings overwrite
            // those of the ranges enclosing it.
            foreach (StylePatternParser.StyleRange range in ranges)
            {
                if (range.Start <= element._x__x_xxx_xxxx_x_x____xx._xx_xx_xx_xx_xx_x__x_ - offset && 
                    range.End > element._x__x_xxx_xxxx_x_x____xx._xx_xx_xx_xx_xx_x__x_ - offset)
                {
                    // these parameters overlap this element

                    // process the style settings to apply
                    StyleSet style = range.Style;

                    // SKColor.Empty marks an unset color, so a style color of fully transparent
                    // black (value 0) is never applied.
                    if (style.TextColor != SKColor.Empty)
                    {
                        element._x___xx___xx_xxxxx_x_xx = style.TextColor;
                        // When the element's flag is set, only the RGB changes and the second
                        // color keeps its existing alpha.
                        if (element._x_x_x____________x_xx_x)
                            element.____xx_xxxx_xxx_xx_ = style.TextColor.WithAlpha(element.____xx_xxxx_xxx_xx_.Alpha);
                        else
                            element.____xx_xxxx_xxx_xx_ = style.TextColor;
                    }
                    if (style.BackColor != SKColor.Empty)
                    {
                        element.___x__x___xxxx____x__xx = style.BackColor;
                        element._x_xx__xxxxx__xx_xx_xxx = style.BackColor;
                    }

                    // The stored format text must carry the prefix Parse expects, or an exception
                    // is thrown; it is rewritten only when the color actually differs.
                    if (element.__x__x_____xx__xxx__xx_)
                    {
                        ExpressionFormat format = ExpressionFormat.Parse(element._xxxxx_xxx_x____________._x_xx__x_xx_xxxxx___x_x);
                        if (format.Color != element.____xx_xxxx_xxx_xx_)
                        {
                            format.Color = element.____xx_xxxx_xxx_xx_;
                            element._xxxxx_xxx_x____________ = __x_x__xx_x__x__xx___xxx._______x____x_x____xxxxx._x__xx__x___x_xxx__x_x(format.Serialized, null);
                        }
                    }

                    if (!element._x_x_x____________x_xx_x)
                    {
                        // save src material
                        if (style.Source != null)
                        {
                            // A leading one-character marker is stripped before storing, and it
                            // also sets a flag on the element.
                            if(style.Source.StartsWith(Decode("\u0007", "o\u008D?ìH\u008Dt")))
                            {
                                element._xxx_x_xx_xxxxxxxxx__x_x = style.Source.Substring(1);
                                element.__x___x_x_xx_x_x___xx___ = style.Source.Substring(1);
                                element.____x_xx_xx__x__xx___xx = true;
                            }
                            else
                            {
                                element._xxx_x_xx_xxxxxxxxx__x_x = style.Source;
                                element.__x___x_x_xx_x_x___xx___ = style.Source;
                            }
                        }
                        if (style.Size != null)
                        {
                            element._xxxx__x__xxxxxx_xx_xxxx = style.Size;

                            // The text before the two-character suffix is parsed with invariant
                            // culture as a factor; text that fails to parse leaves the scale
                            // untouched, although the raw Size string has already been stored.
                            if (style.Size.EndsWith(Decode(";\u0008", "\u0086y%9y\u0018ò?")))
                            {
                                if (float.TryParse(style.Size.Substring(0, style.Size.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out float factor))
                                {
                                    // Because this multiplies, nested ranges compound: factors 2
                                    // then 1.5 scale by 3, while the stored factor ends up as 1.5.
                                    element.____xx_xxxxxxxxx_xx_xxx_ *= factor;
                                    element._xx__x_x_xxxx_x__xx___x_ = factor;
                                }
                            }
                            if (style.Size.EndsWith(Decode("é", "^¿µøÐÉ")))
                            {
                                // The text before the one-character suffix is a percentage, so 150
                                // becomes a factor of 1.5.
                                if (float.TryParse(style.Size.Substring(0, style.Size.Length - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out float percent))
                                {
                                    element.____xx_xxxxxxxxx_xx_xxx_ *= (percent / 100);
                                    element._xx__x_x_xxxx_x__xx___x_ = (percent / 100);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static string Decode(string text, string key)
        {
            // Uses the same XOR transform as Decode in the other classes.
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = ((char)(chars[i] ^ (seed + i * 7) % 255));
            return new string(chars);
        }

        private class StyleRange
        {
            /// <summary>
            /// Start is inclusive and End exclusive, both relative to the offset.
            /// </summary>
            public int Start;
            public int End;
            public int Depth;
            public StyleSet Style;

            public StyleRange(int start, int end, int depth)
            {
                Start = start;
                End = end;
                Depth = depth;
                // Each range owns its own StyleSet, which the constructor's second pass fills in.
                Style = new StyleSet();
            }
        }
    }

    public class StyleSet
    {
        /// <summary>
        /// Empty colors and null strings mean the setting is absent, and Apply then leaves the
        /// element's value alone.
        /// </summary>
        public SKColor TextColor;
        public SKColor BackColor;
        public string Source;
        public string Size;
    }
}
