/*
 * Holds a math expression with its text color and turns it to and from link text made of a prefix
 * plus JSON, and builds span style ranges from markup tokens that it then applies to layout text
 * runs. SpanStyleMap is built once per text block from its tokens and offset, and ApplyTo is later
 * called for each run with the same offset. Token and run positions are made relative by
 * subtracting that offset.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace Ixlerio.RichText
{
    public class MathExpression
    {
        [UmbraPreserve()]
        public string Expression { get; set; }

        /// <summary>
        /// Left out of JSON because the color travels as the hex string TextColor, so setting
        /// either property changes both.
        /// </summary>
        [JsonIgnore()]
        public SkiaSharp.SKColor Color { get; set; }

        [JsonProperty(PropertyName = "TextColor")]
        public string TextColor
        {
            get
            {
                return Ixlerio.Layout.ColorConverter.ToHex(Color);
            }

            set
            {
                Color = Ixlerio.Layout.ColorConverter.FromHex(value);
            }
        }

        /// <summary>
        /// The prefix plus the JSON of this object, which FromLinkData reverses by stripping the
        /// prefix and deserializing the rest.
        /// </summary>
        internal string LinkData
        { get { return LinkPrefixes.MathExpression + JsonConvert.SerializeObject(this); } }

        internal static Ixlerio.RichText.MathExpression FromLinkData(string linkData)
        {
            // Text without the prefix throws, and the exception message ends with the rejected
            // text.
            if (!linkData.StartsWith(LinkPrefixes.MathExpression))
            {
                throw new Exception(DecodeString("示", "@{(\u007FÂº") + linkData);
            }

            return JsonConvert.DeserializeObject<MathExpression>(linkData.Substring(LinkPrefixes.MathExpression.Length));
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters, so the key needs at least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}

namespace Ixlerio.RichText
{
    public class SpanStyleMap
    {
        /// <summary>
        /// A half-open position range [Start, End) relative to the block offset, with the style
        /// gathered for it.
        /// </summary>
        private class StyleRange
        {
            public int Start;

            public int End;

            public int Depth;

            public Ixlerio.RichText.SpanStyle Style;

            public StyleRange(int start, int end, int depth)
            {
                Start = start;
                End = end;
                Depth = depth;
                Style = new Ixlerio.RichText.SpanStyle();
            }
        }

        /// <summary>
        /// Index 0 is always the root range covering the whole block, and the rest follow in the
        /// order their spans open.
        /// </summary>
        private System.Collections.Generic.List<SpanStyleMap.StyleRange> ranges = new System.Collections.Generic.List<SpanStyleMap.StyleRange>();

        public SpanStyleMap(System.Collections.Generic.List<Ixlerio.RichText.MarkupToken> tokens, int offset, int length)
        {
            int depth = 0;
            // The root range [0, length) catches style tokens that fall outside every span.
            SpanStyleMap.StyleRange range = new SpanStyleMap.StyleRange(0, length, 0);
            ranges.Add(range);

            System.Collections.Generic.Stack<SpanStyleMap.StyleRange> openRanges = new System.Collections.Generic.Stack<SpanStyleMap.StyleRange>();
            foreach (Ixlerio.RichText.MarkupToken token in tokens)
            {
                if (token.Type == Ixlerio.RichText.MarkupTokenType.SpanStart && token.IsClosing)
                {
                    depth++;
                    // End stays -1 until the matching end token arrives, and a range that is never
                    // closed contains no position.
                    range = new SpanStyleMap.StyleRange(token.Position - offset, -1, depth);

                    ranges.Add(range);
                    openRanges.Push(range);
                }
                else if (token.Type == Ixlerio.RichText.MarkupTokenType.SpanEnd && token.IsClosing)
                {
                    depth--;

                    // The stack pairs each end token with the most recently opened span, so spans
                    // must nest, and Stack.Pop throws if an end token has no open span.
                    range = openRanges.Pop();
                    range.End = token.Position - offset;
                }
            }

            foreach (Ixlerio.RichText.MarkupToken styleToken in tokens)
            {
                if (styleToken.Type == Ixlerio.RichText.MarkupTokenType.Style && styleToken.IsClosing)
                {
                    // Scanning from the last added range backwards picks the most recently opened
                    // range containing the token. For positions inside nested spans this is the
                    // innermost one, and the root is the fallback.
                    for (int i = ranges.Count - 1; i >= 0; i--)
                    {
                        range = ranges[i];
                        if (range.Start <= styleToken.Position - offset
                            && range.End > styleToken.Position - offset)
                        {
                            SpanStyleParser.
                                Apply(
                                range.Style, 
                                styleToken.Value);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every range containing the run's start position is applied in list order, root first, so
        /// later, inner ranges overwrite colors and fonts set by outer ones. For example, a root
        /// range colored red and a range [5, 10) colored blue leave a run at relative position 7
        /// blue.
        /// </summary>
        internal void ApplyTo(
            Ixlerio.Layout.TextRun run,
            int offset)
        {
            // Locked runs, and runs with the given tag inside a locked parent, keep their styling
            // unchanged.
            if (run.IsStyleLocked ||
                (run.Parent != null &&
                run.Parent.IsStyleLocked &&
                run.TagName == DecodeString("Õ", "#·v¤«\u0094q\u009Bkù")))
            {
                return;
            }

            foreach (SpanStyleMap.StyleRange range in ranges)
            {
                if (range.Start <= run.Source.Offset - offset
                    && range.End > run.Source.Offset - offset)
                {
                    Ixlerio.RichText.SpanStyle style = range.Style;
                    if (style.Color != SkiaSharp.SKColor.Empty)
                    {
                        run.DefaultColor = style.Color;
                        // Overlay runs take the new hue but keep their own alpha.
                        if (run.IsOverlay)
                        {
                            run.Color = style.Color.WithAlpha(run.Color.Alpha);
                        }
                        else
                        {
                            run.Color = style.Color;
                        }
                    }

                    if (style.BackgroundColor != SkiaSharp.SKColor.Empty)
                    {
                        run.BackgroundColor = style.BackgroundColor;
                        run.DefaultBackgroundColor = style.BackgroundColor;
                    }

                    // The color is stored inside the link data as JSON, so the link is rebuilt
                    // whenever the run color changed, keeping the expression's color in step.
                    if (run.IsMathExpression)
                    {
                        Ixlerio.RichText.MathExpression expression = Ixlerio.RichText.MathExpression.FromLinkData(
                                run.Link.Target);
                        if (expression.Color != run.Color)
                        {
                            expression.Color = run.Color;
                            run.Link = LinkFactory.Default.
                                Create(
                                    expression.LinkData, null);
                        }
                    }

                    // Overlay runs take only colors, never font family or size.
                    if (!run.IsOverlay)
                    {
                        if (style.FontFamily != null)
                        {
                            // A family with this one-character prefix is stored without it and
                            // marks the run as using a custom font.
                            if (style.FontFamily.StartsWith(DecodeString("¬", "")))
                            {
                                run.FontFamily = style.FontFamily.Substring(1);
                                run.DefaultFontFamily = style.FontFamily.Substring(1);
                                run.HasCustomFont = true;
                            }
                            else
                            {
                                run.FontFamily = style.FontFamily;
                                run.DefaultFontFamily = style.FontFamily;
                            }
                        }

                        if (style.FontSize != null)
                        {
                            // The raw size text is kept even when neither suffix below matches or
                            // the number fails to parse.
                            run.FontSizeText = style.FontSize;
                            float scale;
                            // The last two characters are stripped and the rest is parsed with
                            // invariant culture as a multiplier.
                            if (style.FontSize.EndsWith(DecodeString("gd", "")) &&
                                float.TryParse(
                                    style.FontSize.Substring(0, style.FontSize.Length - 2), 
                                    System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture,
                                    out scale))
                            {
                                // Each matching range multiplies again, so two nested ranges with
                                // scale 2 give four times the size while FontScale holds only 2.
                                run.FontSize *= scale;
                                run.FontScale = scale;
                            }

                            float percent;
                            // The last character is stripped and the number is treated as a
                            // percentage, so 150 gives a factor of 1.5.
                            if (style.FontSize.EndsWith(DecodeString(",", "!N\u0005\u0094\u00A0B")) &&
                                float.TryParse(
                                    style.FontSize.Substring(0, style.FontSize.Length - 1), 
                                    System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, 
                                    out percent))
                            {
                                run.FontSize *= percent / 100f;
                                run.FontScale = percent / 100f;
                            }
                        }
                    }
                }
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }

    /// <summary>
    /// Empty colors and null strings mean that property is not set and ApplyTo leaves it alone.
    /// </summary>
    public class SpanStyle
    {
        public SkiaSharp.SKColor Color;

        public SkiaSharp.SKColor BackgroundColor;

        public string FontFamily;

        public string FontSize;
    }
}
