using static Ixlerio._x_x_xxxx______xx___x__x.____xx_xxx__x__x__x_x_xx;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class CodeMatcher : ____xx_xxx__x__x__x_x_xx
    {
        public static System.Collections.Generic.List<
            ____xx_xxx__x__x__x_x_xx.__x__x_xx____x_x___x_xx_
            > FindMatches(string text)
        {
            System.Collections.Generic.List
                <____xx_xxx__x__x__x_x_xx.__x__x_xx____x_x___x_xx_>
                matches = new System.Collections.Generic.List
                <____xx_xxx__x__x__x_x_xx.__x__x_xx____x_x___x_xx_>();
            int position = 0;
            while (true)
            {
                int start = text.IndexOf(Decode(">}", "D\u0089\u0086Êëúh\t}Ù8\u000B"), position);
                if (start == -1)
                {
                    break;
                }
                int middle = text.IndexOf(
                    Decode("fj", "Vü¤C|3\u0099\u001B"), start);
                if (middle == -1)
                {
                    break;
                }
                int end = text.IndexOf(Decode("/", "²F±[>o\u0086m"), middle);
                if (end == -1)
                {
                    break;
                }
                int lineBreak = text.IndexOf('\n', start);
                if (lineBreak > start && lineBreak < end)
                {
                    position = start + 1;
                }
                else
                {
                    int bracket = text.IndexOf('(', middle + 2);
                    if (bracket > middle + 2 && bracket < end)
                    {
                        position = start + 1;
                    }
                    else
                    {
                        matches.Add(
                            new ____xx_xxx__x__x__x_x_xx.__x__x_xx____x_x___x_xx_(
                            new ____xx_xxx__x__x__x_x_xx.__x_______xx__x__xxxx_xx(start,
                            text.Substring(start, end - start + 1)),
                            new ____xx_xxx__x__x__x_x_xx.__x_______xx__x__xxxx_xx(start + 2,
                            text.Substring(start + 2, middle - (start + 2))),
                            new ____xx_xxx__x__x__x_x_xx.__x_______xx__x__xxxx_xx(middle + 2,
                            text.Substring(middle + 2, end - (middle + 2))))
                         );
                        position = end + 1;
                    }
                }
            }
            return matches;
        }
        public static string Replace(string
            text,
            System.Func<____xx_xxx__x__x__x_x_xx.__x__x_xx____x_x___x_xx_, string
                > replacer,
            int count = -1, int startIndex = 0)
        {
            return ____xx_xxx__x__x__x_x_xx.__xxx_xxxx__x_xx_xx____(text,
                FindMatches(text),
                replacer, count, startIndex);
        }
        private static string Decode(string
            text, string key)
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
