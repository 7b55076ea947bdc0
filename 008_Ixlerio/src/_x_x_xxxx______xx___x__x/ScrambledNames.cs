// Types that files of this folder name and no file declares under that name; scrambled names as the callers
// write them.
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    // Base of CodeMatcher: Ixlerio.TextModel.MatchReplacer under the names this folder's callers give it: its match,
    // its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class CodeReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class CodeMatchGroup : MatchGroup
        {
            public CodeMatchGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class CodeMatch : MatchResult
        {
            public CodeMatch(params CodeMatchGroup[] groups) : base(groups)
            {
            }
        }

        internal static string __xxx_xxxx__x_xx_xx____(string text, System.Collections.Generic.List<CodeMatch> matches, System.Func<CodeMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((CodeMatch)match), count, start);
        }
    }
}
