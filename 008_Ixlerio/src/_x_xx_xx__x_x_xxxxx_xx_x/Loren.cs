/*
 * Scans text for delimited spans and hands them to a base-class routine, and declares three small
 * data holders. The scanner finds a start marker, then a separator, then an end marker, each built
 * at run time by a private XOR routine. Each accepted span becomes a match of three positioned
 * groups. The public wrapper runs the scanner and passes the text, its matches, a per-match string
 * callback and two integers on to the base method.
 */
using System;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class ___xxx_xxx_x_xx___xx_xx_ : __xxx___xx_x_x_xx_xxxx__
    {
        public static System.Collections.Generic.List<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x> ___x_______x___x____xxx_(string __x_x_x__xxxx__xx_xx_xx_)
        {
            var matches = new System.Collections.Generic.List<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x>();
            // Null input yields an empty list rather than throwing.
            if (__x_x_x__xxxx__xx_xx_xx_ == null)
            {
                return matches;
            }
            var searchFrom = 0;
            while (true)
            {
                var start = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("%P", ""), searchFrom);
                if (start == -1)
                {
                    break;
                }
                // The separator is searched from the start marker and the end from the separator.
                // If either is missing, the loop stops, since any later start would find none
                // either.
                var separator = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("\u008Bõ", ""), start);
                if (separator == -1)
                {
                    break;
                }
                var end = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("«", "ÑÐöè\u0090(\u0089"), separator);
                if (end == -1)
                {
                    break;
                }
                var newline = __x_x_x__xxxx__xx_xx_xx_.IndexOf('\n', start);
                // A newline strictly between start and end rejects this candidate; the scan
                // retries one character past the start.
                if (newline > start && newline < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                var paren = __x_x_x__xxxx__xx_xx_xx_.IndexOf('(', separator + 2);
                // A '(' after the first character past the separator and before the end also
                // rejects the candidate. A '(' exactly at separator + 2 is allowed.
                if (paren > separator + 2 && paren < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                // Three groups, each with its offset: the whole span from start through end
                // inclusive, the text from start + 2 up to the separator, and the text from
                // separator + 2 up to but not including the end.
                var match = new __xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x(new[]
                {
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        start,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(start, end - start + 1)),
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        start + 2,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(start + 2, separator - (start + 2))),
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        separator + 2,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(separator + 2, end - (separator + 2)))
                });
                matches.Add(match);
                // Resuming past the end marker keeps matches from overlapping.
                searchFrom = end + 1;
            }
            return matches;
        }
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char.
            var seed = (char)
                (key[0] +
                 key[1] +
                 key[2] +
                 key[3]);

            var chars
                = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255. For example, with seed 100 at
                // i = 2 the mask is 114.
                chars[i]
                    = (char)(
                        chars[i]
                        ^
                        ((seed
                          + (i * 7)) % 255));
            }

            return new string(chars);
        }

        public static string __xxx_x_x__x______x____(string __x__x_xx__x_xxx______x_, System.Func<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x, string> _xxxxxx_____xx___xx_x__, int _x_x_x_____x_x__xx___x_x = -1, int _____xx__xx_x__x__x_xx_ = 0)
        {
            // The text is scanned once here, and the base method gets both the text and the
            // matches, along with the callback and the two integers, which default to -1 and 0.
            return __xxx___xx_x_x_xx_xxxx__.__xxx_x_x__x______x____(__x__x_xx__x_xxx______x_, ___x_______x___x____xxx_(__x__x_xx__x_xxx______x_), _xxxxxx_____xx___xx_x__, _x_x_x_____x_x__xx___x_x, _____xx__xx_x__x__x_xx_);
        }
    }

    /// <summary>
    /// Holds two plain integers, two nullable integers and a flag.
    /// </summary>
    public class _x___x__x__x__x_____xx__
    {
        public int ____x_xxxxx_x_x______xx_ { get; set; }
        public int? __x_x_xxx_xx_xxx_x_xxxx { get; set; }
        public int? _x_xxx_xxx__xx__x_xxxxx { get; set; }
        public int _x__x_x____xx_xxxx_xx_x { get; set; }
        public bool __xx_xx___x____xx___xx__ { get; set; }
    }

    /// <summary>
    /// Pairs two instances of the holder above with a long value.
    /// </summary>
    public class ____xx_xxx_xxxxxxx_x_xx_
    {
        public _x___x__x__x__x_____xx__ _____x_xx_x___xx______xx { get; set; }
        public _x___x__x__x__x_____xx__ ____xx__xx__xx_xx__xxx__ { get; set; }
        public long _xxxx__x__x__xxxxxxx_xx { get; set; }
    }

    /// <summary>
    /// Holds one of the paired records above together with two strings.
    /// </summary>
    public class ______xx__xxxxxxx_x____
    {
        public ____xx_xxx_xxxxxxx_x_xx_ ___xxxx__xx___x______xx { get; set; }
        public string _x_x____xx_xx____xx_xxxx { get; set; }
        public string _x____xx__xx___xxx___xx_ { get; set; }
    }

    // __x_x__xx_x__x__xx___xxx is not declared here: it is the built _xx_xxx__x_x____x__xx_xx/FileCacheHelper.cs: the same
    // note-image cache member for member (one instance, images by folder and path, a background unloading loop,
    // invalidation under a folder and path); nothing here calls it.

}
