/*
 * Converts a styled node to Markdown by wrapping its content in underline or strikethrough markers
 * and an inline style tag built from its style attribute. The content is computed first and
 * returned as is when the node has no attributes or lacks that attribute. Each property:value pair
 * is processed in order. Text-decoration values add markers from GeniusMarkdownHtmlConverter.
 * Colour values are normalised by GeniusMarkdownHtmlConverter.ConvertColor. Most other properties
 * become declarations in ff, which also opens a font wrapper once. The constructor flag only
 * removes two specific properties from that collection.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using ReverseMarkdown;
using CalsaVia;
using Ixlerio.ExtendedClasses;
namespace Ixlerio.Markdown
{
    internal class StyleConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;
        private readonly bool _isIgnoreSpanWithoutStyleOrClass;
        private static readonly string COLOR = Decode("XÄÏÖÑØã", "Ê\u0083¶vã¯\u008D");
        private static readonly string BGCOLOR = Decode("UM´»¢©\u0090", "g|\u001Bw¸\\");
        public StyleConverter(ReverseMarkdown.Converter converter, bool isIgnoreSpanWithoutStyleOrClass)
        {
            this._converter = converter;
            this._isIgnoreSpanWithoutStyleOrClass = isIgnoreSpanWithoutStyleOrClass;
        }

        public string Convert(HtmlNode node)
        {
            string content;
            // Content that GeniusMarkdownHtmlConverter.IsPlainText accepts is used verbatim;
            // anything else goes through the shared converter.
            if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
            {
                content = node.InnerHtml;
            }
            else
            {
                content = this._converter.Convert(node.InnerHtml);

            }
            if (!node.HasAttributes)
            {
                return content;
            }

            var styleAttr = node.Attributes[Obfuscated.Create("ΙϞΚΠЮΕϝΒϑϰϓϓΞΝ")];
            if (styleAttr == null)
            {
                return content;
            }

            var styleAttrValue = WebUtility.HtmlDecode(styleAttr.Value);

            var leading = "";
            var closing = "";
            var ff = new List<string>();
            var hadFont = false;

            // span is no-op if no recognized style/attributes are found
            var styles = styleAttrValue.ToLower().Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var style in styles)
            {
                // Segments without a colon are skipped before splitting. Pairs that split into
                // more than two parts, such as values with embedded colons, are dropped by the
                // length check.
                if (style.Contains(':'))
                {
                    var attrs = style.Split(new[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
                    if (attrs.Length == 2)
                    {
                        var p = attrs[0].Trim();
                        var v = attrs[1].Trim();
                        // Removes every occurrence of one decoded substring from the value before
                        // any comparison.
                        v = v.Replace(Decode("\u0004", "\u009B'\u0003`t:\u0088-¦¿7ÌÓ"), "");
                        if (v.Contains(Decode("ÃßÝî", "8÷\u0005|")))
                        {
                            var fgbg = p == Obfuscated.Create("ϜϕϔϞϙΨ") ? COLOR : BGCOLOR;
                            v = GeniusMarkdownHtmlConverter.ConvertColor(v, fgbg);
                        }
                        if (p == "text-decoration")
                        {
                            if (v == Obfuscated.Create("βѝϦϡώϐ"))
                            {
                                // Underline and strikethrough each use the same string on both
                                // sides. With both present, the closing side follows the opening
                                // order rather than mirroring it.
                                leading += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                                closing += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                            }
                            else if (v == Obfuscated.Create("ѕюљѧѓѧ"))
                            {
                                leading += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                                closing += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                            }
                        }
                        else if (this._isIgnoreSpanWithoutStyleOrClass
                            && (p == Obfuscated.Create("ЦЙЕЩИϠϡ") || p == Obfuscated.Create("ЯЛЫЬФΧЯϩϯϦΎϪϩϮ")))
                        {
                        }
                        else
                        {
                            // Every property that reaches this point becomes a declaration, except
                            // three exact names and one prefix. The prefix match is case-sensitive
                            // but runs on the already lower-cased name. When the flag is false,
                            // the two properties it could suppress also end up here.
                            if (p != Decode("vxpQ\u0001U[,!#/", "ª^Lº½ÆJÈ")
                                && p != Decode("/?9*H\u001F\u001A\0ä", "÷û±£")
                                && p != Obfuscated.Create("ϡϥϢϯϬϭϮϯϰϱϲϳϴ")
                                && !p.StartsWith(Decode("(?<w", "¡E©´?Û?Ù\\Èø"), System.StringComparison.InvariantCulture))
                            {
                                // hadFont makes the font wrapper open and close once per node, no
                                // matter how many declarations follow.
                                if (hadFont == false)
                                {
                                    leading += Decode("b$", "Å|OÆ\u0003ú\"");
                                    closing += Decode("\u001D]", "d¾mÏÃwÅ\u000B");
                                    hadFont = true;
                                }
                                // Each entry is property, decoded separator, value, kept in source
                                // order.
                                ff.Add(p + Decode("\u009C", "O2(ü°´") + v);
                            }
                        }
                    }
                }
            }

            // Add inline styles.
            var styletag = "";
            // When ff is empty the tag stays empty, so a style made only of text-decoration adds
            // markers and no tag.
            if (ff.Count > 0)
            {
                styletag = Decode("7<hVP\\R\u0003g", "¹þ#1") + string.Join(Decode("B", "<íÐ~ßê\u0001\nø;OSS"), ff) + Decode("Ú)=", "\u0006oÑ±ë\u00ADÆ");
            }

            // The style tag is placed after the content but inside the closing markers.
            return leading + content + styletag + closing;
        }

        /// <summary>
        /// Shared XOR decoder; the output length always equals the input length.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
