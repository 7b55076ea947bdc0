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
    public class BracketLinkReplacerBase : Ixlerio.TextModel.MatchReplacer
    {
        public class BracketLinkGroup : MatchGroup
        {
            public BracketLinkGroup(int index, string value) : base(index, value)
            {
            }
        }

        public class BracketLinkMatch : MatchResult
        {
            public BracketLinkMatch(params BracketLinkGroup[] groups) : base(groups)
            {
            }
        }

        internal static string _xx_____xxxx_xx_xxxxxx(string text, System.Collections.Generic.List<BracketLinkMatch> matches, System.Func<BracketLinkMatch, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((BracketLinkMatch)match), count, start);
        }
    }
}
