// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{

}

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class __x_xxxx_xxx___x__xx : Ixlerio.TextModel.MatchReplacer
    {
        public class __xx__xxxxx_x__x_x_x__ : MatchGroup
        {
            public __xx__xxxxx_x__x_x_x__(int index, string value) : base(index, value)
            {
            }
        }

        public class __x__x_x_x_xx__xx_x___ : MatchResult
        {
            public __x__x_x_x_xx__xx_x___(params __xx__xxxxx_x__x_x_x__[] groups) : base(groups)
            {
            }
        }

        internal static string _x_xx_____x_xxx_xx__x(string text, System.Collections.Generic.List<__x__x_x_x_xx__xx_x___> matches, System.Func<__x__x_x_x_xx__xx_x___, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((__x__x_x_x_xx__xx_x___)match), count, start);
        }
    }
}
