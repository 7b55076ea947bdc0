/*
 * Turns a token list into nested style ranges and copies their colors, fonts and sizes onto layout
 * elements, with helpers for equation data and paper sizes. StyleRanges scans the tokens once to
 * pair opening and closing tokens into ranges, then again to attach each style token to the
 * latest-opened range that holds it; Apply later walks those ranges for one element. EquationData
 * travels as a prefixed JSON string, which Apply re-serializes when a range recolors an equation
 * element. PageSizes holds paper sizes in inches and picks one by name, and PageSize converts them
 * to points and pixels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpMath.Atom;
using CSharpMath.Rendering.FrontEnd;
using HtmlAgilityPack;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;
using System.Web;
using WelreLio;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio.Algorithms;
using WelreLio.Collections;

namespace Ixlerio.___xxx________xx_xxx___ {
    public class EquationData {
        [WelreLio._x_x_x_xx____xx__x_xx___.UmbraPreserveAttribute]
        public string Expression { get; set; }

        /// <summary>
        /// Excluded from JSON because the color travels through TextColorHex, which is written
        /// under the JSON name "TextColor" and rebuilds the color when read back.
        /// </summary>
        [JsonIgnore]
        public SKColor TextColor { get; set; }

        [JsonProperty(PropertyName = "TextColor")]
        public string TextColorHex {
            get => Ixlerio._x_xx___x_xxx_x_x___xxx_._x___x_x_xxxx_xx__xx_xx.__xx____x_x__xx___x_x___(TextColor);
            set => TextColor = Ixlerio._x_xx___x_xxx_x_x___xxx_._x___x_x_xxxx_xx__xx_xx._x_x_x__x_xxxx_xxx__x___(value);
        }

        /// <summary>
        /// Undoes a per-character XOR: the key is the sum of the first four characters of keyText,
        /// and character i is XORed with (key + 7 * i) % 255.
        /// </summary>
        private static string DecodeString(string text, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] array = text.ToCharArray(); for (int i = 0; i < array.Length; i++) { array[i] = (char)((int)array[i] ^ (key + i * 7) % 255); } return new string(array); }

        /// <summary>
        /// The result is the shared prefix followed by the JSON of this object, which is the only
        /// form Parse accepts.
        /// </summary>
        internal string Serialized => ___xxx_x_x___xx_x___x_x._x_____x____x___x_x___ + JsonConvert.SerializeObject(this);

        internal static EquationData Parse(string serialized) {
            // Input without the prefix throws, and the exception message ends with the rejected
            // input.
            if (!serialized.StartsWith(___xxx_x_x___xx_x___x_x._x_____x____x___x_x___)) { throw new Exception(DecodeString("TJ]SU)#n<1\u0002\r\u0014X\u001EâéæþÑÚ\u0090", "") + serialized); }
            // Only the text after the prefix is handed to the JSON reader, so the prefix length
            // must match exactly.
            return JsonConvert.DeserializeObject<EquationData>(serialized.Substring(___xxx_x_x___xx_x___x_x._x_____x____x___x_x___.Length));
        }
    }

    public class PageSize {
        public string Name { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public double Margin { get; private set; }

        /// <summary>
        /// Sizes are in inches, at 72 points per inch; for example, 8.27 gives 595.44, which rounds
        /// to 595, and 11.7 gives 842.4, which rounds to 842.
        /// </summary>
        public int WidthPoints => (int)Math.Round(Width * 72d);

        public int HeightPoints => (int)Math.Round(Height * 72d);

        public int MarginPoints => (int)Math.Round(Margin * 72d);

        /// <summary>
        /// Pixels assume 96 per inch, so a 0.75 margin is 72 pixels but 54 points.
        /// </summary>
        public int MarginPixels => (int)Math.Round(Margin * 96d);

        public PageSize(string name, double width, double height, double margin) { Name = name; Width = width; Height = height; Margin = margin; }

        public override string ToString() => Name + DecodeString("µ´", "") + $"{Width}" + DecodeString("t}\u001CK", "") + $"{Height}" + DecodeString("L\\", "~G¬ûÀ\u0019D");

        private static string DecodeString(string text, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] array = text.ToCharArray(); for (int i = 0; i < array.Length; i++) { array[i] = (char)((int)array[i] ^ (key + i * 7) % 255); } return new string(array); }
    }

    public static class PageSizes {
        /// <summary>
        /// Names must match exactly, and any unknown name falls back to the first entry in All, so
        /// All must not be empty. Landscape builds a new PageSize with width and height swapped and
        /// the same name and margin, which leaves the shared list entries unchanged.
        /// </summary>
        public static PageSize GetPageSize(string name, bool landscape) { PageSize pageSize = All.FirstOrDefault(candidate => candidate.Name == name); if (pageSize == null) { pageSize = All[0]; } if (landscape) { pageSize = new PageSize(pageSize.Name, pageSize.Height, pageSize.Width, pageSize.Margin); } return pageSize; }

        private static string DecodeString(string text, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] array = text.ToCharArray(); for (int i = 0; i < array.Length; i++) { array[i] = (char)((int)array[i] ^ (key + i * 7) % 255); } return new string(array); }

        /// <summary>
        /// Thirteen entries. The order matters because the first one is the fallback. The list is a
        /// public mutable field, so changes made anywhere affect every later lookup.
        /// </summary>
        public static List<PageSize> All = new List<PageSize> { new(DecodeString("", "ñÓæ(èÙ\u0099"), 8.5, 11.0, 0.75), new(DecodeString("", "½D\u0018Å\u001Dj"), 8.5, 14.0, 0.75), new(DecodeString("ØàåéÇÊÀÝ", "M\u0007ù:×"), 4.0, 6.0, 0.5), new(DecodeString("$:g\u0011\u000F", "£\u0086{k±\u0014"), 5.0, 7.0, 0.5), new(DecodeString("", "êMV*\u000B¾A×v¦6\u0012Ò\u0081"), 5.5, 8.5, 0.5), new(DecodeString("", ""), 7.25, 10.5, 0.75), new(DecodeString("\u0014\u0011Bpxm", "\u00ADaºb#A"), 8.0, 10.0, 0.75), new(DecodeString("åÅÝÑÐ", ""), 8.5, 13.0, 0.75), new(DecodeString(")[", "³á¨*ð"), 8.27, 11.7, 0.79), new(DecodeString("V+", "+\u000E¢;DõÕª\u0084"), 5.83, 8.27, 0.59), new(DecodeString("×«", "øm\"\u000Eý"), 4.13, 5.83, 0.59), new(DecodeString("Tl\u007F\u0013xt", ""), 7.17, 10.12, 0.79), new(DecodeString(" 8+_Ä»", "\u000B\u0019wÎ\u0080©4IA"), 5.04, 7.17, 0.59) };
    }

    public class StyleRanges {
        /// <summary>
        /// A span [Start, End) in text relative to the caller's offset. End stays -1 until a
        /// closing token is seen.
        /// </summary>
        private class StyleRange {
            public int Start;

            public int End;

            public int Depth;

            public TextStyle Style;

            public StyleRange(int start, int end, int depth) { Start = start; End = end; Depth = depth; Style = new TextStyle(); }
        }

        private List<StyleRange> _ranges = new List<StyleRange>();

        /// <summary>
        /// The first range is a root covering [0, length) at depth 0. Later ranges are added in the
        /// order they open, so the list runs outer to inner.
        /// </summary>
        public StyleRanges(List<_x___x_x_xxxxx______x_> tokens, int offset, int length) {
            int depth = 0;
            StyleRange range = new StyleRange(0, length, 0);
            _ranges.Add(range);
            Stack<StyleRange> stack = new Stack<StyleRange>();
            foreach (_x___x_x_xxxxx______x_ token in tokens) {
                if (token.__xx__xx__xxxxxxx_xxx_xx == _x___x_xxxxxxxx_xxx__x_.__xxx__x___xxxxxx___x_xx && !token.__xx_xxx__xx_xxx___x_x_x) {
                    depth++;
                    // Opening tokens start a range at their position minus offset. The end is
                    // filled in when the matching closing token pops it off the stack.
                    range = new StyleRange(token.___xx_xx_x_xxxxx__xxx__x - offset, -1, depth);
                    _ranges.Add(range);
                    stack.Push(range);
                } else if (token.__xx__xx__xxxxxxx_xxx_xx == _x___x_xxxxxxxx_xxx__x_.______xxxxxxx_x__xxx_xxx && token.__xx_xxx__xx_xxx___x_x_x) {
                    depth--;
                    // A closing token with no open range on the stack makes Pop throw.
                    range = stack.Pop();
                    range.End = token.___xx_xx_x_xxxxx__xxx__x - offset;
                }
            }
            foreach (_x___x_x_xxxxx______x_ token in tokens) {
                if (token.__xx__xx__xxxxxxx_xxx_xx != _x___x_xxxxxxxx_xxx__x_.__xxxx__xx_xxxx__x_x_xxx || !token.__xx_xxx__xx_xxx___x_x_x) { continue; }
                // Searching from the end finds the most recently opened range that contains the
                // token. A range left at End -1 never matches, because -1 is never greater than a
                // non-negative position.
                for (int i = _ranges.Count - 1; i >= 0; i--) {
                    range = _ranges[i];
                    if (range.Start > token.___xx_xx_x_xxxxx__xxx__x - offset || range.End <= token.___xx_xx_x_xxxxx__xxx__x - offset) { continue; }
                    _xx__x____x__xxx____xxx_.__x_x_x_x___xx___xxx_xx_(range.Style, token._____xx_____x__xx_____x_);
                    // Each style token goes into only one range.
                    break;
                }
            }
        }

        /// <summary>
        /// Every containing range is applied in list order, root first, so values from inner ranges
        /// overwrite values from outer ones.
        /// </summary>
        internal void Apply(_____x_xxxxxx____x___xx_ element, int offset) {
            if (element.___xx_x________x_xxx____ || element.______xxxx___xxx_xxx___x != null && element.______xxxx___xxx_xxx___x.___xx_x________x_xxx____ && element._xxxx_xx__xx_xxxx_x_x == DecodeString("\u0013", "")) { return; }
            foreach (StyleRange range in _ranges) {
                if (range.Start > element._xx_xx_x___x___x__xx_xx.___xxx_xx_xx_____xxx___x - offset || range.End <= element._xx_xx_x___x___x__xx_xx.___xxx_xx_xx_____xxx___x - offset) { continue; }
                TextStyle style = range.Style;
                if (style.Color != SKColor.Empty) {
                    element._____xx_x_x_____xxx__x_x = style.Color;
                    // For elements with this flag, the second color field keeps its existing alpha
                    // and takes only the RGB of the style color.
                    if (element.__x_xxx___xxxxx___x___x) {
                        element.__x___x_x__xxxxxx_xx_x = style.Color.WithAlpha(element.__x___x_x__xxxxxx_xx_x.Alpha);
                    }
                    else {
                        element.__x___x_x__xxxxxx_xx_x = style.Color;
                    }
                }
                if (style.BackgroundColor != SKColor.Empty) {
                    element._xxxx_xxxx_xx_x__xxxxx = style.BackgroundColor;
                    element._xx_x_xx_xx____xxxx = style.BackgroundColor;
                }
                if (element._x_x__xxxxxxxx______x___) {
                    // Parse throws if the element's data lacks the equation prefix. The data is
                    // rebuilt only when the color actually changes, which avoids re-serializing on
                    // every range.
                    EquationData equation = EquationData.Parse(element._xx_xx_x__xx____x___x_x_._xx__xxxx_xx_xxxxxxx_x_x);
                    if (equation.TextColor != element.__x___x_x__xxxxxx_xx_x) {
                        equation.TextColor = element.__x___x_x__xxxxxx_xx_x;
                        element._xx_xx_x__xx____x___x_x_ = ____x_x___xx_x_x____xxx_.__xx_xxx_xx_xx_x_xx_x._x____x_x_xxx_xx____x_xx(equation.Serialized, null);
                    }
                }
                if (!element.__x_xxx___xxxxx___x___x) {
                    if (style.FontFamily != null) {
                        // A leading marker character is removed from the family name and sets an
                        // extra flag on the element.
                        if (style.FontFamily.StartsWith(DecodeString("\u0007", ""))) {
                            element._xx___x_x_xxxxx_xx_x__xx = style.FontFamily.Substring(1);
                            element._x__x_xx_xx_x_x___xx__ = style.FontFamily.Substring(1);
                            element.__x_x_xx__xx____xxx_xx_x = true;
                        }
                        else {
                            element._xx___x_x_xxxxx_xx_x__xx = style.FontFamily;
                            element._x__x_xx_xx_x_x___xx__ = style.FontFamily;
                        }
                    }
                    if (style.FontSize != null) {
                        element.___x_xx__x______xxx___x_ = style.FontSize;
                        // The size is multiplied rather than replaced, so nested ranges compound.
                        // For example, two containing ranges of 0.5 leave one quarter of the
                        // original size, while the recorded scale holds only the last value, 0.5.
                        if (style.FontSize.EndsWith(DecodeString("_,", "\u0016Eåøù ÞI")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 2), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var scale)) {
                            element._x____x_xx_xxx___xxx_ *= scale;
                            element._x_xxxx_x_xxxx_x_xx_x__ = scale;
                        }
                        // A percent suffix divides by 100, so 150 gives a factor of 1.5. Parsing
                        // uses the invariant culture, so the decimal point does not depend on
                        // locale.
                        if (style.FontSize.EndsWith(DecodeString("Å", "û\u0010\u008DG*")) && float.TryParse(style.FontSize.Substring(0, style.FontSize.Length - 1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var percent)) {
                            element._x____x_xx_xxx___xxx_ *= percent / 100f;
                            element._x_xxxx_x_xxxx_x_xx_x__ = percent / 100f;
                        }
                    }
                }
            }
        }

        private static string DecodeString(string text, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] array = text.ToCharArray(); for (int i = 0; i < array.Length; i++) { array[i] = (char)((int)array[i] ^ (key + i * 7) % 255); } return new string(array); }
    }

    /// <summary>
    /// Apply treats a color equal to SKColor.Empty and a null string as not set, so unset fields
    /// leave the element unchanged.
    /// </summary>
    public class TextStyle {
        public SKColor Color;

        public SKColor BackgroundColor;

        public string FontFamily;

        public string FontSize;
    }
}
