/*
 * Converts a styled inline element by rendering its inner HTML and rewriting its style attribute
 * around it, in the same shape as ColorSpanConverter: decoration values add paired markers, colour
 * values pass through ConvertColor, and matching properties are collected into a trailing style
 * text. Here the decoration markers come from Decode rather than GeniusMarkdownHtmlConverter, and
 * _skipFontStyles turns off collection entirely instead of filtering it.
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
    class FontSpanConverter : IConverter
    {
        private Converter _converter;
        private bool _skipFontStyles;

        public FontSpanConverter(Converter converter, bool skipFontStyles)
        {
            this._converter = converter;
            this._skipFontStyles = skipFontStyles;
        }

        public string Convert(HtmlNode node)
        {
            // Plain-text inner HTML is used unchanged; otherwise it is rendered through the shared
            // converter first.
            string content = !GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml) ? this._converter.Convert(node.InnerHtml) : node.InnerHtml;
            if (!node.HasAttributes)
            {
                return content;
            }
            HtmlAttribute styleAttribute = node.Attributes[Decode("", "Q\u001EJ-QúÛ")];
            if (styleAttribute == null)
            {
                return content;
            }
            String style = WebUtility.HtmlDecode(styleAttribute.Value);
            String prefix = "";
            String suffix = "";
            List<String> styles = new List<string>();
            bool stylesOpened = false;
            foreach (string declaration in style.ToLower().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Without a ':' the split yields one part, so such declarations fall out at the
                // length check; a value containing ':' yields three parts and is dropped too.
                string[] parts = declaration.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    string name = parts[0].Trim();
                    string value = parts[1].Trim();
                    value = value.Replace(Decode("\0", " ´pÜw\""), "");
                    if (value.Contains(Decode("¶¬°ñ", "\u0007´È@ÁA5~ùÉ")))
                    {
                        string format = name == Decode("", "ïS?\u000B\u0097*èR") ? ForegroundColorFormat : BackgroundColorFormat;
                        value = GeniusMarkdownHtmlConverter.ConvertColor(value, format);
                    }
                    // text-decoration is handled apart from other properties and is never added to
                    // the collected styles, even when _skipFontStyles is false.
                    if (name == "text-decoration")
                    {
                        if (value == Decode("\u0007\u0017äâüùõÍÏ", "\u001F.'ý¬Éî"))
                        {
                            prefix += Decode("\u0088", "%G\u000F\\\u008Aêh");
                            suffix += Decode("i", "0¢yég\u0010\\\u0010ùw\u008DÉ`");
                        }
                        else if (value == Decode("", "¤¹g\u008D³óEKv\u00082"))
                        {
                            prefix += Decode("*", "/àB´ü\u0004");
                            suffix += Decode("¨", "*ô\u001AL©\u00AD%");
                        }
                    }
                    else if (_skipFontStyles == false)
                    {
                        // Only declarations whose name equals one of these two decoded names are
                        // collected, and a repeated declaration is collected once per occurrence.
                        if (name == Decode("RWS)?", ">0d^\u008D\u0015û") || name == Decode("", ""))
                        {
                            styles.Add(name + Decode("S", "t¢[öíýµ,böµ") + value);
                            // The opening and closing wrapper is added on the first collected
                            // declaration only.
                            if (stylesOpened == false)
                            {
                                prefix += Decode("¿÷", "");
                                suffix += Decode("õµ", "");
                                stylesOpened = true;
                            }
                        }
                    }
                }
            }
            String styleText = "";
            if(styles.Count > 0)
            {
                styleText = Decode("\u000F\u00140>(4:[O", "gèuoË¬@\u0005\u0081") + String.Join(Decode("¨", ""), styles) + Decode("ääî", "\u001A\u0011ç³ç+ý÷O");
            }
            // Prefix and suffix pieces are both appended in declaration order, so the suffix is
            // not mirrored: pieces A then B give A B before the content and A' B' after it.
            return prefix + content + styleText + suffix;
        }
        readonly static string ForegroundColorFormat = Decode("Á¯¶±¸@K", "");
        readonly static string BackgroundColorFormat = Decode("", "p\u0094ÈÈ>H)åu");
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
