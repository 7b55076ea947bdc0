/*
 * Converts particular HTML nodes into markdown or markup text as pluggable ReverseMarkdown
 * converters, each keeping the shared Converter so it can render a node's children by calling back
 * into it. A typical Convert renders the inner HTML, or reads attributes or plain text, then
 * places the result between fixed text pieces. Most classes build those fixed pieces at run time
 * with a private Unscramble helper, and MarkupTokens exposes strings built the same way. The two
 * style converters also parse the style attribute and turn decoration and selected properties into
 * markers and an inline span.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._____x___xxxx_xxx_xx_xx;
using ReverseMarkdown.Converters;
using System.Net;
using System;
using HtmlAgilityPack;
using ReverseMarkdown;
using Ixlerio.ExtendedClasses;

namespace Ixlerio._x_xx_xxxx__xxx___xxx_
{
    /// <summary>
    /// Renders a node as its converted inner HTML surrounded by text pieces that each include the
    /// node's own name, so the element name appears once before and once after the content.
    /// </summary>
    class TagWrapConverter : IConverter
    {
        /// <summary>
        /// The shared ReverseMarkdown converter; calling back into it renders the children with
        /// whatever converters are registered on it.
        /// </summary>
        Converter _converter;
        public TagWrapConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            // Inner HTML goes through the full converter, so nested elements are rendered before
            // being wrapped; the node's attributes are not carried over.
            return Unscramble("£", "\u0012&qõÄûòN\u00A0") + node.Name + Unscramble("9", "") +
                _converter.Convert(node.InnerHtml) + Unscramble("\u00A0\u008C", "(»Rfä¢bÛ\u00A0%") + node.Name + Unscramble("á", "×ï\u001EùkÖÐDþ6+½");
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first
        /// four key characters cast to char; for a seed of 100 the masks are 100, 107, 114 and so
        /// on. The mask is always below 255, so only the low eight bits of each character change,
        /// and running the result through again with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string input, string key)
        {
            // The sum is an int; the char cast keeps only its low 16 bits in an unchecked context.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Produces output only from an attribute value; the node's inner content is never rendered,
    /// and a node without the attribute yields an empty string.
    /// </summary>
    class AttributeConverter : IConverter
    {
        Converter _converter;
        public AttributeConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            if (node.Attributes[Unscramble(">&8", "")] != null)
            {
                // HtmlDecode turns entities such as &amp; back into characters before the value is
                // placed between the fixed text pieces.
                string value = WebUtility.HtmlDecode(node.Attributes[Unscramble("ûýõ", "è\u0015´Õz·ôì[")].Value);
                return Unscramble("IPfUOXYc\t>6+\u0003\u0003\0&ª", "") + value + Unscramble("\u0003", "");
            }
            return "";
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Replaces a matching node with one of two box markers chosen from its attributes; any other
    /// node of this kind yields an empty string, dropping it from the output.
    /// </summary>
    class BlockMarkerConverter : IConverter
    {
        Converter _converter;
        public BlockMarkerConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            // Both conditions must hold: the first attribute must exist and the second attribute's
            // value must equal a fixed string.
            if (node.Attributes[Unscramble("ÃÇµ©", "")] != null && node.Attributes[Unscramble("YMK'", "\u0080\u000C!\u007FÆÄ\t")].Value == Unscramble("", "Ç>Íua¦¿\u0019Â"))
            {
                // Only presence of this attribute is tested, so any value, including an empty one,
                // selects the checked marker.
                if (node.Attributes[Unscramble("ãïëö÷ÆÎ", "«>^8a¥\u0099¥á¤")] != null)
                {
                    return GeniusMarkdownHtmlConverter.CheckedBoxMarkdown;
                }
                return GeniusMarkdownHtmlConverter.UncheckedBoxMarkdown;
            }
            return "";
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Wraps the rendered inner HTML between the Highlight start and end tokens with nothing
    /// trimmed or added.
    /// </summary>
    class WrappedContentConverter : IConverter
    {
        Converter _converter;
        public WrappedContentConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            string content = _converter.Convert(node.InnerHtml);

            return Ixlerio.Common.MarkdownTokens.Highlight.Start + content +
                    Ixlerio.Common.MarkdownTokens.Highlight.End;
        }
    }

    /// <summary>
    /// Hands the node's outer HTML, its own tag included, back to the converter and strips only
    /// leading and trailing newline characters; spaces and other whitespace are kept.
    /// </summary>
    class OuterHtmlConverter : IConverter
    {
        Converter _converter;
        public OuterHtmlConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            string content = _converter.Convert(node.OuterHtml).Trim(new[] {'\n'});
            return content;
        }
    }

    /// <summary>
    /// Delimits words with a one-character tag; the tag is computed by a static call inside the
    /// base constructor argument, which is allowed because no instance members are touched.
    /// </summary>
    class FirstDelimiterConverter : DelimitedTextConverter
    {
        public FirstDelimiterConverter(Converter converter) : base(converter, Unscramble("è", "s2f\u008A CöÖXºö"))
        {
            
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
            
    /// <summary>
    /// Behaves like FirstDelimiterConverter with a different one-character tag.
    /// </summary>
    class SecondDelimiterConverter : DelimitedTextConverter
    {
        public SecondDelimiterConverter(Converter converter) : base(converter, Unscramble("\u0096", ""))
        {

        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Places a tag around each run of non-separator characters in the node's plain text, using the
    /// same tag to open and close.
    /// </summary>
    class DelimitedTextConverter : IConverter
    {
        Converter _converter;
        string _tag;
        public DelimitedTextConverter(Converter converter, string tag)
        {
            _converter = converter;
            _tag = tag;
        }

        public string Convert(HtmlNode node)
        {
            // InnerText flattens nested markup, so child elements are not converted and their text
            // is tagged as one stream.
            string text = node.InnerText;
            var builder = new StringBuilder();

            // Starts true so the first non-separator character opens a run even with no leading
            // separator.
            bool spaceEncountered = true;
            // Set once a word character appears inside the open run; a run of only non-word
            // characters is opened but not closed by a following separator.
            bool spaceIsPendingAtEnd = false;

            // Trace with tag "*" for "ab cd", assuming the space is a separator and letters are
            // word characters: 'a' appends "*a", 'b' appends "b", the space appends "* ", then 'c'
            // and 'd' give "*cd", and the pending close at the end yields "*ab* *cd*".
            foreach (var c in text)
            {
                if (!WelreLio.Text.CharacterClasses.IsSeparator(c))
                {
                    if (spaceEncountered)
                    {
                        builder.Append(_tag);
                        spaceEncountered = false;
                        spaceIsPendingAtEnd = false;
                    }
                    if (WelreLio.Text.CharacterClasses.IsWordCharacter(c))
                        spaceIsPendingAtEnd = true;
                }
                else
                {
                    spaceEncountered = true;
                    if (spaceIsPendingAtEnd)
                    {
                        builder.Append(_tag);
                        spaceIsPendingAtEnd = false;
                    }
                }

                builder.Append(c);
            }

            // If the text ends without a pending close, for example after a trailing separator or
            // when empty, a tag is still appended when the next sibling's text begins with a word
            // start; "ab " followed by "cd" becomes "*ab* *".
            if (!spaceIsPendingAtEnd && node.NextSibling != null)
            {
                string next = node.NextSibling.InnerText;
                if (!string.IsNullOrEmpty(next) && WelreLio.Text.CharacterClasses.IsWordStart(next[0]))
                    spaceIsPendingAtEnd = true;
            }

            if (spaceIsPendingAtEnd)
            {
                builder.Append(_tag);
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Turns a node's style attribute into markdown markers for text decoration plus an optional
    /// inline span carrying other declarations, placed around the rendered content.
    /// </summary>
    class SpanStyleConverter : IConverter
    {
        Converter _converter;
        /// <summary>
        /// When true, two further properties are excluded from the span.
        /// </summary>
        bool _restrictStyles;
        public SpanStyleConverter(Converter converter, bool restrictStyles)
        {
            _converter = converter;
            _restrictStyles = restrictStyles;
        }

        public string Convert(HtmlNode node)
        {
            string content;
            // Plain inner HTML is used as is, skipping a converter pass.
            if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
            {
                content = node.InnerHtml;
            }
            else
            {
                content = _converter.Convert(node.InnerHtml);
            }

            if (!node.HasAttributes)
            {
                return content;
            }

            HtmlAttribute styleAttribute = node.Attributes[Unscramble("ããçÉÉ", "Óæ¬)à¸ml")];
            if (styleAttribute == null)
            {
                return content;
            }

            string style = WebUtility.HtmlDecode(styleAttribute.Value);
            string prefix = "";
            string suffix = "";
            List<string> declarations = new List<string>();
            bool spanOpened = false;
            // The whole style is lower-cased with the current culture, values included, and empty
            // segments from doubled or trailing semicolons are skipped.
            foreach (string part in style.ToLower().Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
            {
                if (part.Contains(':'))
                {
                    // A declaration whose value itself contains a colon splits into more than two
                    // pieces and is dropped.
                    string[] pair = part.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                    if (pair.Length == 2)
                    {
                        string property = pair[0].Trim();
                        string value = pair[1].Trim();
                        value = value.Replace(Unscramble(";", ""), "");
                        if (value.Contains(Unscramble("", "ÂÝüÌ\u009A\"÷£")))
                        {
                            // Color values are rewritten through ConvertColor, with the
                            // replacement chosen by whether the property matches one fixed name.
                            string replacement = property == Unscramble("", "û\u0012õÛ\u009Eä") ? PrimaryReplacement : SecondaryReplacement;
                            value = GeniusMarkdownHtmlConverter.ConvertColor(value, replacement);
                        }
                        if (property == "text-decoration")
                        {
                            if (value == Unscramble("", ""))
                            {
                                // Prefix and suffix get markers in the same order, so with two
                                // decorations the closing markers repeat the opening order rather
                                // than mirroring it.
                                prefix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                                suffix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                            }
                            else if (value == Unscramble("dfxx\t_ZK/2)=", ""))
                            {
                                prefix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                                suffix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                            }
                        }
                        else if (!_restrictStyles || (!(property == Unscramble("Y.$ $", "ªög1\u0087ø¶!lJ|")) && !(property == Unscramble("", "ö\u00134Vûfv"))))
                        {
                            if (!(property == Unscramble("", "ÂÐ\u00033á\u000EëZêÁpâ")) && !(property == Unscramble("", "²\u0083-à\u0088î¨ù\røÏë6")) &&
                                !(property == Unscramble("", "")) && !property.StartsWith(Unscramble("áàõ\u008C", "©:L\\\u0008DÃD\u0089"), StringComparison.InvariantCulture))
                            {
                                // The span's opening and closing text is added once, however many
                                // declarations follow.
                                if (!spanOpened)
                                {
                                    prefix += Unscramble("å\u009D", "");
                                    suffix += Unscramble("T\n", "ýJ0°e\\\u0004H\u0002®");
                                    spanOpened = true;
                                }
                                declarations.Add(property + Unscramble("Ü", "ç±\u0083ÉÖugý\u001B\u0002") + value);
                            }
                        }
                    }
                }
            }

            string styleText = "";
            if (declarations.Count > 0)
            {
                // Declarations are joined with a separator and, with the surrounding text,
                // appended after the content but before the suffix, so the result is prefix,
                // content, style text, suffix.
                styleText = Unscramble("gL\u0018\u0006\0ìâ³·", "L¥\u0017T\u0007") + string.Join(Unscramble("4", "®~Z\u0087Ý\u000Eº\u0095øÏÐ¢þ"), declarations) + Unscramble("", "\u009E«¡;u²¼W");
            }

            return prefix + content + styleText + suffix;
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Static initializers run in declaration order when the type is first used; they only call
        /// the static Unscramble, so their order relative to it does not matter.
        /// </summary>
        private static readonly string PrimaryReplacement = Unscramble("O5<ÇÎÉÐ", "");
        private static readonly string SecondaryReplacement = Unscramble("ëÿæíÔÛÂ", "ÕZî©\u008Eú?¥Ï\u0005");
    }

    /// <summary>
    /// Works like SpanStyleConverter, but text-decoration markers come from its own strings and,
    /// when styles are not restricted, only two specific properties go into the span; when
    /// restricted, only text-decoration is handled.
    /// </summary>
    class DecorationStyleConverter : IConverter
    {
        Converter _converter;
        bool  _restrictStyles;
        public DecorationStyleConverter(Converter converter, bool restrictStyles)
        {
            _converter = converter;
            _restrictStyles = restrictStyles;
        }

        public string Convert(HtmlNode node)
        {
            string content;
            if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
            {
                content = node.InnerHtml;
            }
            else
            {
                content = _converter.Convert(node.InnerHtml);
            }

            if (!node.HasAttributes)
            {
                return content;
            }

            HtmlAttribute styleAttribute = node.Attributes[Unscramble("¿§£\u008D\u008D", "QP0ú")];
            if (styleAttribute == null)
            {
                return content;
            }

            string style = WebUtility.HtmlDecode(styleAttribute.Value);
            string prefix = "";
            string suffix = "";
            List<string> declarations = new List<string>();
            bool spanOpened = false;
            foreach (string part in style.ToLower().Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries))
            {
                // No colon check precedes the split; a part without a colon yields one piece and
                // fails the length test.
                string[] pair = part.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                if (pair.Length == 2)
                {
                    string property = pair[0].Trim();
                    string value = pair[1].Trim();
                    value = value.Replace(Unscramble("\u0016", ""), "");
                    if (value.Contains(Unscramble("ÕÉ×\u0094", "´gGD\u000B|H")))
                    {
                        string replacement = property == Unscramble("", "Ü\u0002ålÑû\u0008'Þè") ? PrimaryReplacement : SecondaryReplacement;
                        value = GeniusMarkdownHtmlConverter.ConvertColor(value, replacement);
                    }
                    if (property == "text-decoration")
                    {
                        if (value == Unscramble("ÞÜÝ¥µ¢¼²\u0086", "µíMº{"))
                        {
                            prefix += Unscramble("Ö", "ã\"m\u0016®B\t");
                            suffix += Unscramble(">", "%6~\u0087¸");
                        }
                        else if (value == Unscramble("", "ýÙ\u0005ë"))
                        {
                            prefix += Unscramble("r", "4_Üî&");
                            suffix += Unscramble("\0", "GM,lªñp\u0012«´");
                        }
                    }
                    else if (!_restrictStyles)
                    {
                        if (property == Unscramble("ûðÊÂÆ", "") || property == Unscramble("êîõöÃÙÝÌ®£ã¶³\u008F\u0085\u0083", "R\u0005pÀXÀ\nE"))
                        {
                            // Here the declaration is added before the span is opened, but the
                            // resulting text is the same.
                            declarations.Add(property + Unscramble("ð", "ýæV\u008Fà6\u007F") + value);
                            if (!spanOpened)
                            {
                                prefix += Unscramble("\u008BÃ", "ÈH$|ow\"Ò");
                                suffix += Unscramble("j$", "m?¢ÇxêÉ\u001C¢ç\u000EÍá\u0008×¥");
                                spanOpened = true;
                            }
                        }
                    }
                }
            }

            string styleText = "";
            if (declarations.Count > 0)
            {
                styleText = Unscramble("", "") + string.Join(Unscramble("\u000E", "ê\u0010çR\u00122ï{J"), declarations) + Unscramble("ëùí", "ý2e4åß");
            }

            return prefix + content + styleText + suffix;
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private static readonly string PrimaryReplacement = Unscramble("r\u001E\u0019 +2=", "");
        private static readonly string SecondaryReplacement = Unscramble("÷ëÒÙÀÇÎ", "Í+by");
    }

    /// <summary>
    /// Emits one of several text forms around an attribute value, optionally carrying a number read
    /// from a second attribute and rounded to a multiple of five.
    /// </summary>
    class ScaledAttributeConverter : IConverter
    {
        Converter _converter;
        public ScaledAttributeConverter(Converter converter)
        {
            _converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            // If the first attribute is missing a second name is tried; with neither, the node
            // yields an empty string.
            HtmlAttribute attribute = node.Attributes[Unscramble("", "\\eAcÞ¿")];
            if (attribute == null)
            {
                attribute = node.Attributes[Unscramble("", "u×é²\u0082\u0088ß")];
            }

            if (attribute == null)
            {
                return "";
            }

            string attributeValue = WebUtility.HtmlDecode(attribute.Value);
            HtmlAttribute extraAttribute = node.Attributes[Unscramble("¦\u00A0²©\u0092", "")];

            if (extraAttribute == null)
            {
                return Unscramble("\u0015`\u001Fa", "") + attributeValue + Unscramble("Á", "Ï\u0082ß¶\u000F4ò");
            }

            string extraValue = WebUtility.HtmlDecode(extraAttribute.Value);
            // The comparison ignores case ordinally; a value without the expected start gets a
            // form without a number.
            if (!extraValue.StartsWith(Unscramble("", ""), StringComparison.OrdinalIgnoreCase))
            {
                return Unscramble("\u0002ql\u0010", "zö&\u008B9]\u001Eö") + attributeValue + Unscramble("1", "");
            }

            int number;
            // Skips the first six characters and parses only the digits that follow; no digits, or
            // a value too large for int, make TryParse fail and fall through to the form below.
            if (int.TryParse(new string(extraValue.Substring(6).TakeWhile(char.IsDigit).ToArray()), out number))
            {
                // Rounds to the nearest multiple of five: 37 gives 7.4 + 0.5 = 7.9, truncated to
                // 7, times 5 is 35; 38 gives 8.1, so 40; halfway values cannot occur since number
                // is an integer.
                number = (int)((number / 5f) + .5);
                number *= 5;
                return Unscramble("-HG\t", "") + attributeValue + Unscramble("««áôÀßÚ\u0084", "¦^O4û¤)'") + $"{number}" + Unscramble("ø«¿", "\u001E)5\u000C)¨\"]*\u001Bëñò");
            }

            return Unscramble("T'Þ¢", "") + attributeValue + Unscramble("\u0005", "");
        }

        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Holds public static strings built by the same transform when the class is first accessed;
    /// they are not readonly, so any code can reassign them.
    /// </summary>
    public static class MarkupTokens
    {
        private static string Unscramble(string input, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public static string Token1 = Unscramble("¬\u0099\u008D|", "8¶\u000CôE>¿½");
        public static string Token2 = Unscramble("§\u009E\u0086", "\u000ByçxNï3À\u0010!\u0094");
        public static string Token3 = Unscramble("\u0092¨££»", "");
        public static string Token4 = Unscramble("WBB\\H$h\u000E:1", "");
        public static string Token5 = Unscramble("\u000B5<\u007F\u0012\u0002T?ëêäþñËÍÁÃ", "");
        public static string Token6 = Unscramble("±îÈ\u008EæÌ¦¦½±±\u0081Í§\u008EdmtkkOBZHk", "");
    }
}
