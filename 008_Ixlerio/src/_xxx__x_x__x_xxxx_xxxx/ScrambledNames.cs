// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class __xx_x____xxxxxx_xx___x_
    {
    }
    public class _xxxx_x__x_x__x_x_x_xx
    {
    }
}

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class __x_x_xxxx___x_xx____xxx
    {
    }

    // Base of HtmlParser: Ixlerio.TextModel.MatchReplacer under the names this folder's callers give it: its match,
    // its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class HtmlReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class HtmlMatchGroup : MatchGroup
        {
            public HtmlMatchGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class HtmlMatch : MatchResult
        {
            public HtmlMatch(params HtmlMatchGroup[] groups) : base(groups)
            {
            }
        }

        internal static string _xxx___x_xx_x__xxx____(string text, System.Collections.Generic.List<HtmlMatch> matches, System.Func<HtmlMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((HtmlMatch)match), count, start);
        }
    }
}
