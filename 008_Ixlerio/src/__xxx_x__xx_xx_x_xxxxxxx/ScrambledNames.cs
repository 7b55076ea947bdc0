// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public class _x__x_xxx_x_x_x_xxxxxx
    {
    }

    // Base of the markdown finders (MarkdownImageFinder): a match of groups (group 0 is the whole
    // match) and the replacement of a list of matches in a text; member names as the callers write them.
    public class __xx____x_xx__x_xx____x_
    {
        public class _xx_xxx____x_x__xx__xx_x
        {
            public readonly int _xx__xxxx_xxx___xxx_xx;
            public readonly string _x_x_xx__x_x_x_x___xx_x_;

            public _xx_xxx____x_x__xx__xx_x(int index, string value)
            {
                _xx__xxxx_xxx___xxx_xx = index;
                _x_x_xx__x_x_x_x___xx_x_ = value;
            }
        }

        public class ____x__x__x_xx_x__xx__xx
        {
            public readonly _xx_xxx____x_x__xx__xx_x[] __xxx______xxxx__x_x__;

            public ____x__x__x_xx_x__xx__xx(_xx_xxx____x_x__xx__xx_x[] groups)
            {
                __xxx______xxxx__x_x__ = groups;
            }

            public int _xx__xxxx_xxx___xxx_xx => __xxx______xxxx__x_x__[0]._xx__xxxx_xxx___xxx_xx;
            public int _x_x_xx_xx_x_xxxx___xxx => __xxx______xxxx__x_x__[0]._x_x_xx__x_x_x_x___xx_x_.Length;
        }

        // Replaces the matches that start at or after startIndex, in order, at most maxCount of them (all if negative).
        protected static string ___xxxxx_x______xx_xxx_x(string text, System.Collections.Generic.List<____x__x__x_xx_x__xx__xx> matches,
            System.Func<____x__x__x_xx_x__xx__xx, string> replacer, int maxCount, int startIndex)
        {
            var sb = new System.Text.StringBuilder();
            int pos = 0, count = 0;
            foreach (var match in matches)
            {
                if (match._xx__xxxx_xxx___xxx_xx < startIndex || match._xx__xxxx_xxx___xxx_xx < pos)
                    continue;
                if (maxCount >= 0 && count >= maxCount)
                    break;
                sb.Append(text, pos, match._xx__xxxx_xxx___xxx_xx - pos).Append(replacer(match));
                pos = match._xx__xxxx_xxx___xxx_xx + match._x_x_xx_xx_x_xxxx___xxx;
                count++;
            }
            return sb.Append(text, pos, text.Length - pos).ToString();
        }
    }
}
