// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.______x__xx___xxx______
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class __xxxx_x__x_xxxxxx__xxx : Ixlerio.TextModel.MatchReplacer
    {
        public class ___xxx__xxxx_x___x_xx_ : MatchGroup
        {
            public ___xxx__xxxx_x___x_xx_(int index, string value) : base(index, value)
            {
            }
        }

        public class _xx___x_____xxx____xxxx_ : MatchResult
        {
            public _xx___x_____xxx____xxxx_(params ___xxx__xxxx_x___x_xx_[] groups) : base(groups)
            {
            }
        }

        internal static string _xxxxxxxxxx_x__xxx_x____(string text, System.Collections.Generic.List<_xx___x_____xxx____xxxx_> matches, System.Func<_xx___x_____xxx____xxxx_, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((_xx___x_____xxx____xxxx_)match), count, start);
        }
    }
}
