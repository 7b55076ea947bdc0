// Types that files of this folder name and no file declares under that name.
namespace Ixlerio.Content
{
    // Base of InlineSpanReplacer: Ixlerio.TextModel.MatchReplacer under the names its callers give it: its match
    // (TokenMatch), its group (TokenGroup) and its replacement of a list of matches, handed on to MatchReplacer.
    public class TokenReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class TokenGroup : MatchGroup
        {
            public TokenGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class TokenMatch : MatchResult
        {
            public TokenMatch(params TokenGroup[] groups) : base(groups)
            {
            }
        }

        internal static string Replace(string text, System.Collections.Generic.List<TokenMatch> matches, System.Func<TokenMatch, string> replacer, int count = -1, int start = 0)
        {
            return Ixlerio.TextModel.MatchReplacer.Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((TokenMatch)match), count, start);
        }
    }

    // Base of BracketLinkParser: Ixlerio.TextModel.MatchReplacer under the scrambled names its callers give it.
    public class _xxxxxx__x_x___xx_x_xx_x : Ixlerio.TextModel.MatchReplacer
    {
        public class __xxxxxx_x_x____xx_xxx : MatchGroup
        {
            public __xxxxxx_x_x____xx_xxx(int index, string value) : base(index, value)
            {
            }
        }

        public class __xxxxxx__x__x__x___x_xx : MatchResult
        {
            public __xxxxxx__x__x__x___x_xx(params __xxxxxx_x_x____xx_xxx[] groups) : base(groups)
            {
            }
        }

        internal static string _xx_____xxxx_xx_xxxxxx(string text, System.Collections.Generic.List<__xxxxxx__x__x__x___x_xx> matches, System.Func<__xxxxxx__x__x__x___x_xx, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((__xxxxxx__x__x__x___x_xx)match), count, start);
        }
    }
}
