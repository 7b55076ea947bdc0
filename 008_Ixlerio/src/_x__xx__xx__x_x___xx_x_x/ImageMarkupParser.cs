/*
 * Scans text for spans made of a two-character opener, a two-character middle marker and a
 * one-character closer, all decoded at run time. Each span is reported as a LineMarkupMatch with
 * three groups. Spans that cross a line break, or that hold a '(' after the first character past
 * the middle marker, are skipped. Replace passes these matches on to the base class Replace.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class ImageMarkupParser : LineMarkupReplacerBase
{
    public static List<LineMarkupMatch> FindMatches(string text)
    {
        List<LineMarkupMatch> matches = new List<LineMarkupMatch>();
        if (text == null)
        {
            return matches;
        }

        int searchFrom = 0;
        while (true)
        {
            int start = text.IndexOf(Decode("×¦", "ßd¯\u0003 HD"), searchFrom);
            if (start == -1)
            {
                break;
            }

            int middle = text.IndexOf(Decode("\u008Bõ", "\u0019\u0014s6\\"), start);
            // Breaking here is enough: if no middle marker or closer follows this opener, none can
            // follow any later opener either.
            if (middle == -1)
            {
                break;
            }

            int end = text.IndexOf(Decode("\u009E", "\u001A\u0094:Î"), middle);
            if (end == -1)
            {
                break;
            }

            int lineBreak = text.IndexOf('\n', start);
            if (lineBreak > start && lineBreak < end)
            {
                // Retrying from start + 1 lets an opener inside the rejected span still match.
                searchFrom = start + 1;
                continue;
            }

            int parenthesis = text.IndexOf('(', middle + 2);
            // A '(' exactly at middle + 2 is allowed, because the test is strictly greater.
            if (parenthesis > middle + 2 && parenthesis < end)
            {
                searchFrom = start + 1;
                continue;
            }

            // Each group holds an offset and its text. With start 0, middle 5 and end 12 the
            // groups are offset 0 with 13 characters, offset 2 with characters 2 to 4, and offset
            // 7 with characters 7 to 11.
            LineMarkupMatch match = new LineMarkupMatch(new[]
            {
                new LineMarkupGroup(start, text.Substring(start, end - start + 1)),
                new LineMarkupGroup(start + 2, text.Substring(start + 2, middle - (start + 2))),
                new LineMarkupGroup(middle + 2, text.Substring(middle + 2, end - (middle + 2)))
            });
            matches.Add(match);
            searchFrom = end + 1;
        }

        return matches;
    }

    public static string Replace(string text,
        Func<LineMarkupMatch, string> evaluator, int count = -1,
        int startAt = 0)
    {
        return LineMarkupReplacerBase.Replace(text,
            FindMatches(text), evaluator,
            count, startAt);
    }

    private static string Decode(string text,
        string key)
    {
        var seed = (char)(key[0] + key[1] +
                         key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
