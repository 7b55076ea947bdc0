// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{

}

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class MarkdownReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class MarkdownMatchGroup : MatchGroup
        {
            public MarkdownMatchGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class MarkdownMatch : MatchResult
        {
            public MarkdownMatch(params MarkdownMatchGroup[] groups) : base(groups)
            {
            }
        }

        internal static string _x_xx_____x_xxx_xx__x(string text, System.Collections.Generic.List<MarkdownMatch> matches, System.Func<MarkdownMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((MarkdownMatch)match), count, start);
        }
    }
}
