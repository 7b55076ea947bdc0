/*
 * Wraps each whitespace-separated run of the node's text in the marker supplied by a subclass. A
 * run with no word characters gets no closing marker. Only InnerText is read, so markup nested in
 * the node is discarded. The first character of the next sibling's text can still force a final
 * closing marker.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using WelreLio.Utils;
using System.Text;
using ReverseMarkdown;

namespace Ixlerio.Markdown
{
    internal class StyledConverter : IConverter
    {
        private readonly ReverseMarkdown.Converter _converter;
        private readonly string _styleChar;
        public StyledConverter(ReverseMarkdown.Converter converter, string styleChar)
        {
            this._converter = converter;
            this._styleChar = styleChar;
        }
        public string Convert(HtmlNode node)
        {
            var innerText = node.InnerText;

            var builder = new StringBuilder();
            var openLead = true; // is inside the leading stylechar section
            // Set once the current run has an opening marker and has seen a word character; only
            // then is a closing marker owed.
            var validLead = false;
            foreach (var c in innerText)
            {
                // Trace with marker M and text "ab c": M goes before a, a sets validLead, the
                // space adds the closing M, c opens another run, and the end closes it, giving
                // MabM McM.
                if (CharUtils.IsWhiteSpace(c) == false)
                {
                    if (openLead)
                    {
                        builder.Append(this._styleChar);
                        openLead = false;
                        validLead = false;
                    }
                    if (CharUtils.IsWordCharacter(c))
                    {
                        validLead = true;
                    }
                }
                else
                {
                    // Every whitespace character reopens the lead, so consecutive spaces are
                    // copied through without extra markers.
                    openLead = true;
                    if (validLead)
                    {
                        builder.Append(this._styleChar);
                        validLead = false;
                    }
                }
                builder.Append(c);
            }
            // Handles a trailing run without word characters, or trailing whitespace. A closing
            // marker is still appended when the next sibling's text starts with a character
            // CharUtils treats as punctuation.
            if (!validLead)
            {
                if (node.NextSibling != null)
                {
                    string next = node.NextSibling.InnerText;
                    if (!string.IsNullOrEmpty(next) && CharUtils.IsPunctuation(next[0]))
                    {
                        validLead = true;
                    }
                }
            }
            if (validLead)
            {
                builder.Append(this._styleChar);
            }
            return builder.ToString();
        }
    }
}
