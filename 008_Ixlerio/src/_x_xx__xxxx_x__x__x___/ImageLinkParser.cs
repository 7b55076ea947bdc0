/*
 * Scans text for links made of an opening marker, a separator and a closing marker, and records
 * each link's span and its two inner parts with their offsets. ReplaceImageLinks feeds that list
 * to a base-class routine together with a caller's evaluator. The marker strings come from Decode,
 * which uses the same mask as DownloadManager.Decode.
 */
using Ixlerio.__xxxx____xx____xx_x___x_;
using System.Collections.Generic;

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class ImageLinkParser : ImageLinkReplacerBase
    {
        public static List<ImageLinkReplacerBase.ImageLinkMatch> FindImageLinks(string markdown)
        {
            var result = new List<ImageLinkReplacerBase.ImageLinkMatch>();
            // Null input gives an empty list rather than an exception.
            if (markdown == null) return result;

            int searchFrom = 0;
            while (true)
            {
                int start = markdown.IndexOf(Decode("õ\u0080", "\u009FÍÂ¤º,"), searchFrom);
                // If any of the three markers is missing, scanning stops for good, because later
                // text cannot contain a complete link.
                if (start == -1) break;
                int sep = markdown.IndexOf(Decode("Ç\u0089", "h#i¥ì»]T"), start);
                if (sep == -1) break;
                int end = markdown.IndexOf(Decode("D", "文民脸脸圈际予ӎ*Ꚕ▊"), sep);
                if (end == -1) break;

                // Skip candidates that span a line break or hold a nested '(' in the target
                int newlineInside = markdown.IndexOf('\n', start);
                // A rejected candidate resumes one character past its start, so a valid link that
                // begins inside it can still be found.
                if (newlineInside > start && newlineInside < end) { searchFrom = start + 1; continue; }
                int secondParen = markdown.IndexOf('(', sep + 2);
                // A '(' sitting exactly at sep + 2 does not cause a skip, because the test is
                // strictly greater.
                if (secondParen > sep + 2 && secondParen < end) { searchFrom = start + 1; continue; }

                // Offsets example: with start at 10, sep at 20 and end at 30, the groups are (10,
                // 21 chars), (12, 8 chars) and (22, 8 chars).
                result.Add(new ImageLinkReplacerBase.ImageLinkMatch(new[] {
                    new ImageLinkReplacerBase.ImageLinkGroup(start,         markdown.Substring(start,           end - start + 1)),
                    new ImageLinkReplacerBase.ImageLinkGroup(start + 2,     markdown.Substring(start + 2,       sep - (start + 2))),
                    new ImageLinkReplacerBase.ImageLinkGroup(sep + 2,       markdown.Substring(sep + 2,         end - (sep + 2)))
                }));
                // Resuming after the closing marker keeps matches from overlapping.
                searchFrom = end + 1;
            }
            return result;
        }

        public static string ReplaceImageLinks(string markdown, System.Func<ImageLinkReplacerBase.ImageLinkMatch, string> evaluator, int count = -1, int startAt = 0)
        {
            // count and startAt are passed through unchanged. The matches are found over the whole
            // text before that.
            return ImageLinkReplacerBase.___xxx_x___x_x___x_xxx_x(markdown, FindImageLinks(markdown), evaluator, count, startAt);
        }

        static string Decode(string data, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = data.ToCharArray();
            for (int i = 0; i < c.Length; i++) c[i] = (char)(c[i] ^ ((k + i * 7) % 255));
            return new string(c);
        }
    }
}
