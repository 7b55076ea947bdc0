// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.______x__xx___xxx______
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class HtmlUtilityReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class HtmlUtilityGroup : MatchGroup
        {
            public HtmlUtilityGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class HtmlUtilityMatch : MatchResult
        {
            public HtmlUtilityMatch(params HtmlUtilityGroup[] groups) : base(groups)
            {
            }
        }

        internal static string _xxxxxxxxxx_x__xxx_x____(string text, System.Collections.Generic.List<HtmlUtilityMatch> matches, System.Func<HtmlUtilityMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((HtmlUtilityMatch)match), count, start);
        }
    }
}
