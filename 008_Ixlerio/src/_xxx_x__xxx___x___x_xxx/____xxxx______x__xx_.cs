/*
 * Scans text for spans made of an opening, a middle and a closing marker and turns each span into
 * a match with three groups. It then rewrites text through the base class Replace using those
 * matches. The markers are built at run time by Decode, which XORs characters with a sequence
 * derived from a key.
 */
namespace Ixlerio._xxx_x__xxx___x___x_xxx;
public class ____xxxx______x__xx_
    : Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase
{

    public static List<Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.MarkdownFinderMatch> __x_xxxx___xx___xx_x(string text)
    {
        List<Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.MarkdownFinderMatch> result = new List<Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.MarkdownFinderMatch>();
        if (text == null)
        {
            return result;
        }

        // This is where the next search for an opening marker begins. It moves one past a rejected
        // start, or one past the end of an accepted match, so accepted matches never overlap.
        int searchFrom = 0;
        while (true)
        {
            int start = text.IndexOf(Decode("~=", ""), searchFrom);
            // A marker that cannot be found ends the whole scan, because a later start could only
            // look for it further on.
            if (start == -1) break;

            int middle = text.IndexOf(Decode("°Ü", "ðXØË\u001EèØW»"), start);
            if (middle == -1) break;

            int end = text.IndexOf(Decode("n", "_DÂàÛ¨"), middle);
            if (end == -1) break;

            int newline = text.IndexOf('\n', start);
            // A line break between the opening and closing markers rejects this start.
            if (newline > start && newline < end)
            {
                searchFrom = start + 1;
                continue;
            }

            int paren = text.IndexOf('(', middle + 2);
            // A '(' after middle + 2 and before end rejects this start; a '(' exactly at middle +
            // 2 does not.
            if (paren > middle + 2 && paren < end)
            {
                searchFrom = start + 1;
                continue;
            }

            // Example: start 10, middle 15 and end 22 give groups starting at 10 with length 13
            // (through 22 inclusive), at 12 with length 3, and at 17 with length 5.
            MarkdownFinderMatch match = new MarkdownFinderMatch(new[]
            {
                new MarkdownFinderGroup(start, text.Substring(start, end - start + 1)),
                new MarkdownFinderGroup(start + 2, text.Substring(start + 2, middle - (start + 2))),
                new MarkdownFinderGroup(middle + 2, text.Substring(middle + 2, end - (middle + 2)))
            });
            result.Add(match);
            searchFrom = end + 1;
        }

        return result;
    }

    public static string Replace(string text, Func<Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.MarkdownFinderMatch, string> replacer, int maxCount = -1, int startIndex = 0)
    {
        // Matches are always found over the whole text, and maxCount and startIndex are passed on
        // unchanged.
        return Ixlerio.____x_xx____xxxxxx___x.MarkdownFinderBase.Replace(text, ____xxxx______x__xx_.__x_xxxx___xx___xx_x(text), replacer, maxCount, startIndex);
    }

    private static string Decode(string text, string key)
    {
        // The seed is the sum of the key's first four characters, cut to a char. Each character i
        // is XORed with (seed + 7i) % 255, since % binds tighter than ^, so i = 2 uses (seed + 14)
        // % 255.
        char seed = (char)(key[0] + key[1]
                                              + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] =
                (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
