/*
 * Finds marked spans in text by locating an opening marker, a separator and a closing marker in
 * that order, returning each span as a match with three groups: the whole span, the text between
 * opening marker and separator, and the text between separator and closing marker. ReplaceMarkup
 * passes these matches, a replacer callback, count and start to a routine inherited from
 * HtmlReplacerBase.
 */
using System;
using System.Collections.Generic;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using HtmlAgilityPack;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using ReverseMarkdown;
using WelreLio.SkiaCommon;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    // html parsing
    public class HtmlParser : HtmlReplacerBase
    {
        public static List<HtmlMatch> ParseMarkup(string text)
        {
            List<HtmlMatch> elements = new List<HtmlMatch>();
            
            // Null input gives an empty list rather than an exception.
            if (text == null)
                return elements;

            int position = 0;
            // Stops at the first missing marker; after an accepted match the search resumes past
            // its end, so matches never overlap.
            while (true)
            {
                int start = text.IndexOf(Decrypt("Ê©", "F#Å¼ìM\x0010:"), position);

                if (start == -1)
                    break;

                int separator = text.IndexOf(Decrypt("\x000Fq", "&°\x0095å\x000FÍe,Ô\x00A0l"), start);

                if (separator == -1)
                    break;

                int end = text.IndexOf(Decrypt("\x000C", "w\x0011-o"), separator);

                if (end == -1)
                    break;

                int newline = text.IndexOf('\n', start);

                // A span that crosses a line break is rejected, and the search restarts one
                // character after its start so a later opening marker inside it can still match.
                if (newline > start && newline < end)
                {
                    
                    position = start + 1;

                    continue;
                }

                int parenthesis = text.IndexOf('(', separator + 2);

                // A '(' inside the second part also rejects the span, except one sitting exactly
                // at separator + 2.
                if (parenthesis > separator + 2 && parenthesis < end)
                {
                    
                    position = start + 1;

                    continue;
                }

                // Offsets treat opening marker and separator as two characters each: start 0,
                // separator 5, end 12 give the whole span text[0..12], the first part at 2 with
                // length 3 and the second at 7 with length 5, excluding the closing marker.
                elements.Add
                (
                    new HtmlMatch
                    (
                        new HtmlMatchGroup[]
                        {
                            new HtmlMatchGroup(start, text.Substring(start, end - start+1)),
                            new HtmlMatchGroup(start+2, text.Substring(start+2, separator - (start+2))),
                            new HtmlMatchGroup(separator+2, text.Substring(separator+2, end - (separator+2)))
                        }
                    )
                );

                position = end + 1;
            }

            return elements;
        }

        public static string ReplaceMarkup(string text, Func<HtmlMatch, string> replacer, int count = -1, int start = 0)
        {
            return HtmlReplacerBase._xxx___x_xx_x__xxx____(text, ParseMarkup(text), replacer, count, start);
        }

        private static string Decrypt(string data, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = ((char)(chars[i] ^ ((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }
    }
}
