/*
 * Converts an element with an inline style. Inner HTML is kept as is when
 * GeniusMarkdownHtmlConverter.IsPlainText accepts it, and is otherwise converted by the shared
 * converter. Each style declaration may then add underline or strikethrough markers or join a
 * property list. Unlike FontStyleConverter, most properties are kept: only a few names and one
 * name prefix are excluded, and ignoreColors removes just two names. The result is prefix,
 * content, property list, then suffix.
 */
using System;
using System.Linq;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Text;
using Ixlerio.ExtendedClasses;


namespace Ixlerio.Markdown
{


    internal class SpanStyleConverter : IConverter
    {

        private static readonly string PrimaryFallback = Unscramble("\"NIP[bm", "\u0080«\u001D·0");

        private static readonly string SecondaryFallback = Unscramble("", "1b=¸ôSSô,\u0083");

        private ReverseMarkdown.Converter _converter;

        private bool _ignoreColors;

        public SpanStyleConverter(ReverseMarkdown.Converter converter, bool ignoreColors)
        {
            _converter = converter;
            _ignoreColors = ignoreColors;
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
            HtmlAttribute styleAttribute = node.Attributes[Unscramble("", "")];
            if (styleAttribute == null)
            {
                return content;
            }
            string style = WebUtility.HtmlDecode(styleAttribute.Value);
            string prefix = "";
            string suffix = "";
            List<string> properties = new List<string>();
            bool hasProperties = false;
            string propertyText;
            // Lower-casing first makes name and value matching case-insensitive; empty
            // declarations between ';' characters are dropped.
            string[] declarations = style.ToLower().Split(new char[]
            {
                ';'
            }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var declaration in declarations)
            {

                // Declarations without ':' are skipped; those with more than one ':' fail the
                // two-part check below.
                if (Enumerable.Contains<char>(declaration, ':'))
                {
                    string[] parts = declaration.Split(new char[]
                    {
                        ':'
                    }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        string name = parts[0].Trim();
                        string value = parts[1].Trim();
                        value = value.Replace(Unscramble("\r", ""), "");
                        // Values holding the tested text are rewritten by
                        // GeniusMarkdownHtmlConverter.ConvertColor, with PrimaryFallback for one
                        // property name and SecondaryFallback for all others.
                        if (value.Contains(Unscramble("É¥«ø", "¸\r\u00A0Un\u0088§d")))
                        {
                            string fallback = (name == Unscramble("26=\u000E\u000B\u0001\u0015ôæë»þËÇÝË", ";c*\u0087¹u°óµÇ\u008Bò")) ? PrimaryFallback : SecondaryFallback;
                            value = GeniusMarkdownHtmlConverter.ConvertColor(value, fallback);
                        }
                        // Each matching decoration value adds the same marker on both sides.
                        // Repeated declarations repeat the marker, and values that match neither
                        // case add nothing.
                        if (name == ("text-decoration"))
                        {
                            if (value == (Unscramble("", ";Ð\u008EM\u0001")))
                            {
                                prefix += (GeniusMarkdownHtmlConverter.UnderlineMarkdown);
                                suffix += (GeniusMarkdownHtmlConverter.UnderlineMarkdown);
                            }
                            else if (value == (Unscramble("", "üÁø4púìO\u000EåWã")))
                            {
                                prefix += (GeniusMarkdownHtmlConverter.StrikethroughMarkdown);
                                suffix += (GeniusMarkdownHtmlConverter.StrikethroughMarkdown);
                            }
                        }
                        else if (!(_ignoreColors) || !(name == (Unscramble("", "¤¥.o£0\u001Fè.\u0011Í|")) || name == (Unscramble("Y#*;0,\n\u0019\u001D\u001E¬ëàúòÖ", "aø\u0012Î´\u0092"))))
                        {
                            // The outer test lets every name through unless ignoreColors is set,
                            // in which case two names are dropped. This test then excludes three
                            // exact names and any name starting with a fixed prefix.
                            if (!(name == (Unscramble("", "¨Ò\u009A0@\u0090-ø"))) && !(name == (Unscramble("", ""))) && !(name == (Unscramble("", "\u000F\nï×îg\u0018"))) && !(name.StartsWith(Unscramble("K^[\u0016", ""), StringComparison.InvariantCulture)))
                            {

                                // The wrapping prefix and suffix are added once, before the first
                                // kept property.
                                if (!(hasProperties))
                                {
                                    prefix += (Unscramble("a\u0019", "³puÁB\nÜË+QhÙQ\u0086X"));
                                    suffix += (Unscramble("\u0090Î", ""));
                                    hasProperties = true;
                                }
                                properties.Add(name + (Unscramble("²", "\u0018\u0019`ö")) + value);

                            }
                        }
                    }
                }

            }
           
            propertyText = "";
            if (properties.Count > 0)
            {
                // Kept pairs are joined in declaration order and closed by a fixed ending, then
                // placed between the content and the suffix.
                propertyText = Unscramble("", "") + string.Join(Unscramble("0", ""), properties) + Unscramble("ÍßÇ", "¿Ö\u0088Ð\u00ADÎËÒ°ö#x");
            }
            return prefix + content + propertyText + suffix;
        }


        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
