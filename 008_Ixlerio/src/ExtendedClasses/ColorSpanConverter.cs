/*
 * Converts a styled inline element by rendering its inner HTML and then rewriting its style
 * attribute into text around it. Each CSS declaration is parsed: text-decoration values become
 * underline or strikethrough markers from GeniusMarkdownHtmlConverter, colour values are
 * reformatted through ConvertColor, and the remaining allowed declarations are collected and
 * appended after the content inside an opening and closing wrapper. The _skipColors flag, fixed at
 * construction, drops two named properties from that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;

namespace Ixlerio.ExtendedClasses
{
    class ColorSpanConverter : IConverter
    {
        private Converter _converter;
        private bool _skipColors;

        public ColorSpanConverter(Converter converter, bool skipColors)
        {
            this._converter = converter;
            this._skipColors = skipColors;
        }

        public string Convert(HtmlNode node)
        {
            // Inner HTML that IsPlainText accepts is kept as is; anything else goes back through
            // the shared converter, so nested elements are rendered first.
            string content = !GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml) ? this._converter.Convert(node.InnerHtml) : node.InnerHtml;
            if (!node.HasAttributes)
            {
                return content;
            }
            HtmlAttribute styleAttribute = node.Attributes[Decode("", "s\u00AD\u00040>7u4Æ")];
            if (styleAttribute == null)
            {
                return content;
            }
            String style = WebUtility.HtmlDecode(styleAttribute.Value);
            String prefix = "";
            String suffix = "";
            List<String> styles = new List<string>();
            bool stylesOpened = false;
            // Declarations are lowercased and split on ';' with empty pieces dropped, so
            // "a:b;;c:d;" gives exactly two declarations.
            foreach (string declaration in style.ToLower().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (declaration.Contains(':'))
                {
                    string[] parts = declaration.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    // A declaration must split into exactly two parts: "c:d:e" gives three and is
                    // ignored, so any value that itself contains ':' is lost.
                    if (parts.Length == 2)
                    {
                        string name = parts[0].Trim();
                        string value = parts[1].Trim();
                        value = value.Replace(Decode("N", "\u000E6 \u0008y"), "");
                        if (value.Contains(Decode("\u008Cao<", "")))
                        {
                            // The property name picks which of the two static formats ConvertColor
                            // receives.
                            string format = name == Decode("àèóüù×ÃÆÔ¥å¬¹±\u008B\u0099", "ð#ê\u0083\u0018e±æ") ? ForegroundColorFormat : BackgroundColorFormat;
                            value = GeniusMarkdownHtmlConverter.ConvertColor(value, format);
                        }
                        // Decoration values other than the two matched here produce no output, and
                        // text-decoration never reaches the collected styles.
                        if (name == "text-decoration")
                        {
                            if (value == Decode("", "X´%·[5\u0096/ñ"))
                            {
                                prefix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                                suffix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                            }
                            else if (value == Decode("0\n\u0004\u0014U\u000BîÿûîÅÁ", "gj¶Ók\u001Ae"))
                            {
                                prefix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                                suffix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                            }
                        }
                        else if (_skipColors == false || (name != Decode("", "x\u001DØ{") && name != Decode("\u0016\u001Aáâ÷åñÐÂ×\u0097¢§£¹¯", "{áHÎ]")))
                        {
                            // Three exact names and one name prefix are kept out of the collected
                            // styles.
                            if (name != Decode("", "GÖÈX³Ïñe") && name != Decode("", "Ï¢ØzCÙD:&7\u0091") && name != Decode("\u0091lbv7IMFQU0", "") && name.StartsWith(Decode("H_\\\u0017", "\u008E]\u008B\u00ADÉ"), StringComparison.InvariantCulture) == false)
                            {
                                // The wrapper is opened once per element, however many
                                // declarations are collected.
                                if (stylesOpened == false)
                                {
                                    prefix += Decode("\u0082Ä", "");
                                    suffix += Decode("<r", "");
                                    stylesOpened = true;
                                }
                                styles.Add(name + Decode("µ", "*Èr*Ãbì\u008A") + value);
                            }
                        }
                    }
                }
            }
            String styleText = "";
            if(styles.Count > 0)
            {
                styleText = Decode("\u0098\u0081ÃÃÇ©©îø", "l¡JJ\u009AbNf") + String.Join(Decode("\u009F", ""), styles) + Decode("\u009Fíñ", "");
            }
            // The collected style text follows the content but sits inside the suffix, so
            // decoration markers close after it.
            return prefix + content + styleText + suffix;
        }
        readonly static string ForegroundColorFormat = Decode("", "¿fð\u0091ýü§¢\u0094");
        readonly static string BackgroundColorFormat = Decode("åýäëÒÙÀ", "");
        /// <summary>
        /// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the key's
        /// first four characters; % binds tighter than ^, so the modulus is taken before the XOR.
        /// </summary>
        static string Decode(string text, string key)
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
