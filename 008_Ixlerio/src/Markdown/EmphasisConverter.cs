/*
 * Wraps each whitespace-separated run of a node's plain inner text in a marker supplied by the
 * subclass, leaving the whitespace outside the markers. A run is closed at the next whitespace
 * only if it held a word character. A run still open at the end is closed when the next sibling's
 * text starts a word.
 */
using ReverseMarkdown.Converters;
using HtmlAgilityPack;
using System;
using System.Text;
using WelreLio;


namespace Ixlerio.Markdown
{


    internal class EmphasisConverter : IConverter
    {

        private ReverseMarkdown.Converter _converter;

        private string _marker;

        public EmphasisConverter(ReverseMarkdown.Converter converter, string marker)
        {
            _converter = converter;
            _marker = marker;
        }

        /// <summary>
        /// Trace with marker M and text "a b": 'a' opens M and sets needsClosing, the space appends
        /// M, 'b' opens M, and the end appends M, giving "MaM MbM". Markup inside the node is
        /// dropped because only InnerText is read.
        /// </summary>
        public string Convert(HtmlNode node)
        {
            string text = node.InnerText;
            StringBuilder builder = new StringBuilder();
            bool atRunStart = true;
            bool needsClosing = false;
            for (int index = 0; index < text.Length; index++)
            {
                char c = text[index];
                if (!WelreLio.Text.CharacterClasses.IsWhitespace(c))
                {
                    if (atRunStart)
                    {
                        builder.Append(_marker);
                        // Clears both flags at once, so needsClosing is then set only by a word
                        // character in this run.
                        atRunStart = (needsClosing = false);
                    }
                    if (WelreLio.Text.CharacterClasses.IsWordCharacter(c))
                    {
                        needsClosing = true;
                    }
                }
                else
                {
                    atRunStart = true;
                    if (needsClosing)
                    {
                        builder.Append(_marker);
                        needsClosing = false;
                    }
                }
                builder.Append(c);
            }
            // A trailing run made only of non-word characters is closed only when the following
            // sibling begins with a word-start character.
            if (!needsClosing && node.NextSibling != null)
            {
                string nextText = node.NextSibling.InnerText;
                if (!string.IsNullOrEmpty(nextText) && WelreLio.Text.CharacterClasses.IsWordStart(nextText[0]))
                {
                    needsClosing = true;
                }
            }
            if (needsClosing)
            {
                builder.Append(_marker);
            }
            return builder.ToString();
        }
    }
}
