/*
 * Wraps each word of an element's plain text in a marker string by walking the text one character
 * at a time with two flags: atWordStart means a marker opens at the next non-separator, and
 * closePending means a word character has been seen and a closing marker is owed. Nested markup is
 * lost because only InnerText is read.
 */
using System;
using System.Linq;
using System.Text;
using WelreLio.Text;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;

namespace Ixlerio.ExtendedClasses
{
    class WordMarkerConverter: IConverter
    {
        private Converter _converter;
        private string _marker;

        public WordMarkerConverter(Converter converter, string marker)
        {
            this._converter = converter;
            this._marker = marker;
        }

        public string Convert(HtmlNode node)
        {
            string text = node.InnerText;
            StringBuilder result = new StringBuilder();
            Boolean atWordStart = true;
            Boolean closePending = false;
            // Example with marker M: "hi there" gives "MhiM MthereM", the first closing M written
            // before the space and the last one after the loop.
            foreach (char c in text)
            {
                if (CharacterClasses.IsSeparator(c) == false)
                {
                    if (atWordStart)
                    {
                        result.Append(_marker);
                        atWordStart = false;
                        closePending = false;
                    }
                    if (CharacterClasses.IsWordCharacter(c))
                    {
                        closePending = true;
                    }
                }
                else
                {
                    atWordStart = true;
                    if (closePending)
                    {
                        result.Append(_marker);
                        closePending = false;
                    }
                }
                result.Append(c);
            }
            // When the text ends with no closing marker owed, one is still added if the next
            // sibling's text begins with a word-start character.
            if (closePending == false && node.NextSibling != null)
            {
                string nextText = node.NextSibling.InnerText;
                if (String.IsNullOrEmpty(nextText) == false && CharacterClasses.IsWordStart(nextText[0]))
                {
                    closePending = true;
                }
            }
            if (closePending)
            {
                result.Append(_marker);
            }
            return result.ToString();
        }
    }
}
