/*
 * Builds nested style ranges from markup tokens and applies their colors and fonts to draw
 * elements. The StyleRanges constructor scans the tokens twice: first it pairs group starts and
 * ends into depth-tagged ranges, then it attaches each style attribute to the innermost range that
 * contains it. ApplyStyle then walks every range covering an element's source index. Token
 * positions and element indices are both shifted by an offset, so they compare in span-relative
 * terms. Math elements keep their text color inside a prefixed JSON payload, which is
 * re-serialized when the color changes.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Newtonsoft.Json;
using SkiaSharp;
using NLog;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace Ixlerio.Rendering
{
    /// <summary>
    /// Payload carried in a math element's attachment data; Serialized and Parse are inverses,
    /// adding and stripping ExpressionMarkers.DataPrefix around the JSON.
    /// </summary>
    public class MathExpressionData
    {
        /// <summary>
        /// Gets or sets the expression.
        /// </summary>
        [UmbraPreserveAttribute]
        public string Expression { get; set; }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        [JsonIgnore]
        public SKColor TextColor { get; set; }
        [JsonProperty(PropertyName = "TextColor")]
        public string TextColorText { get => Ixlerio.Drawing.ColorHelper.ToHexString(TextColor); set => TextColor = Ixlerio.Drawing.ColorHelper.FromHexString(value); }

        /// <summary>
        /// XORs each character with (seed + index*7) % 255, where seed is the sum of the key's
        /// first four characters; keys shorter than four characters throw, and running it twice
        /// with one key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        internal string Serialized => ExpressionMarkers.DataPrefix + JsonConvert.SerializeObject(this);

        internal static MathExpressionData Parse(string text)
        {
            // Text without the prefix throws, with the offending text appended to the message.
            if (!text.StartsWith(ExpressionMarkers.DataPrefix))
            {
                throw new Exception(DecodeString("ÝõÔÈÜÞÚå¥¾»\u0086\u008DÏ\u0097\u0099a~viR\u0008", "\'\u00194 Ì\"än:iî") + text);
            }
            return JsonConvert.DeserializeObject<MathExpressionData>(text.Substring(ExpressionMarkers.DataPrefix.Length));
        }
    }

    /// <summary>
    /// Nested character ranges of a span, each holding the style collected from the attributes
    /// inside it.
    /// </summary>
    public class StyleRanges
    {

        private class StyleRange
        {
            public int Start = 0;

            public int End = 0;

            public int Depth = 0;

            public SpanStyle Style;

            public StyleRange(int start, int end, int depth)
            {
                Start = start;
                End = end;
                Depth = depth;
                Style = new SpanStyle();
            }
        }

        private List<StyleRange> ranges = new List<StyleRange>();

        public StyleRanges(List<MarkupToken> tokens, int offset, int length)
        {
            int depth = 0;
            // Root range spans the whole length at depth 0, so attributes outside any group still
            // land somewhere.
            StyleRange current = new StyleRange(0, length, 0);
            ranges.Add(current);
            Stack<StyleRange> open = new Stack<StyleRange>();
            foreach (MarkupToken token in tokens)
            {
                if (token.Kind == MarkupTokenKind.GroupStart && token.IsComplete)
                {
                    depth++;
                    // End stays -1 until a matching group end arrives; an unclosed range therefore
                    // never satisfies Start <= pos < End.
                    current = new StyleRange(token.Position - offset, -1, depth);
                    ranges.Add(current);
                    open.Push(current);
                }
                else if (token.Kind == MarkupTokenKind.GroupEnd && token.IsComplete)
                {
                    depth--;
                    // The stack pairs each end with the most recent open start, so nested groups
                    // close innermost first.
                    current = open.Pop();
                    current.End = token.Position - offset;
                }
            }
            foreach (MarkupToken attribute in tokens)
            {
                if (attribute.Kind == MarkupTokenKind.StyleAttribute && attribute.IsComplete)
                {
                    // Scans backwards because inner groups are added after their outer ones; with
                    // outer [2,20) and inner [5,10), an attribute at 7 goes to the inner range.
                    for (int index = ranges.Count - 1; index >= 0; index--)
                    {
                        current = ranges[index];
                        if (current.Start <= attribute.Position - offset && current.End > attribute.Position - offset)
                        {
                            StyleParser.Apply(current.Style, attribute.Value);
                            break;
                        }
                    }
                }
            }
        }

        internal void ApplyStyle(Ixlerio.Drawing.DrawElement element, int offset)
        {
            // Locked elements, and children of locked parents with one particular tag, keep their
            // style.
            if (element.IsStyleLocked || element.Parent != null && element.Parent.IsStyleLocked && element.Tag == DecodeString("_", "4ýÊ\u0082À¡÷"))
            {
                return;
            }
            // Ranges run outer to inner in list order, so inner values overwrite outer ones; unset
            // fields (Empty colors, null strings) leave earlier values in place.
            foreach (StyleRange range in ranges)
            {
                if (range.Start <= element.Source.Index - offset && range.End > element.Source.Index - offset)
                {
                    SpanStyle style = range.Style;
                    if (style.Color != SKColor.Empty)
                    {
                        element.BaseColor = style.Color;
                        // Overlays take the new color but keep their own alpha.
                        if (element.IsOverlay)
                        {
                            element.Color = style.Color.WithAlpha(element.Color.Alpha);
                        }
                        else
                        {
                            element.Color = style.Color;
                        }
                    }
                    if (style.BackgroundColor != SKColor.Empty)
                    {
                        element.BaseBackground = style.BackgroundColor;
                        element.Background = style.BackgroundColor;
                    }
                    if (element.IsMathObject)
                    {
                        MathExpressionData data = MathExpressionData.Parse(element.Attachment.Data);
                        // A new attachment is created only when the stored color differs from the
                        // element's.
                        if (data.TextColor != element.Color)
                        {
                            data.TextColor = element.Color;
                            element.Attachment = AttachmentFactory.Default.Create(data.Serialized, null);
                        }
                    }
                    if (!element.IsOverlay)
                    {
                        if (style.FontFamily != null)
                        {
                            // A one-character marker prefix is stripped from the family name and
                            // makes the family forced.
                            if (style.FontFamily.StartsWith(DecodeString("\u009B", "\u0091°$Or")))
                            {
                                element.BaseFontFamily = style.FontFamily.Substring(1);
                                element.FontFamily = style.FontFamily.Substring(1);
                                element.ForceFontFamily = true;
                            }
                            else
                            {
                                element.BaseFontFamily = style.FontFamily;
                                element.FontFamily = style.FontFamily;
                            }
                        }
                        if (style.FontSize != null)
                        {
                            element.FontSizeSpec = style.FontSize;
                            // A two-character suffix marks a multiplier: a numeric part of 1.5
                            // turns size 12 into 18. Because of *=, nested ranges compound the
                            // size, while FontScale keeps only the last factor.
                            if (style.FontSize.EndsWith(DecodeString(">\u000F", "¶\u001A\u0098ñN")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out float f))
                            {
                                element.FontSize *= f;
                                element.FontScale = f;
                            }
                            // A one-character suffix marks a per-hundred value: 150 gives a factor
                            // of 1.5.
                            if (style.FontSize.EndsWith(DecodeString("ï", "kÖ¡æ¿\u00156W\u000B")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out float f2))
                            {
                                element.FontSize *= f2 / 100f;
                                element.FontScale = f2 / 100f;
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
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Style gathered for one range; SKColor.Empty or null means the field was not set.
    /// </summary>
    public class SpanStyle
    {
        public SKColor Color;

        public SKColor BackgroundColor;

        public string FontFamily;

        public string FontSize;
    }
}
