// Types that files of this folder name and no file declares under that name; scrambled names as the callers
// write them.
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    // Base of CodeMatcher: Ixlerio.TextModel.MatchReplacer under the names this folder's callers give it: its match,
    // its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class ____xx_xxx__x__x__x_x_xx : Ixlerio.TextModel.MatchReplacer
    {
        public class __x_______xx__x__xxxx_xx : MatchGroup
        {
            public __x_______xx__x__xxxx_xx(int index, string value) : base(index, value)
            {
            }
        }

        public class __x__x_xx____x_x___x_xx_ : MatchResult
        {
            public __x__x_xx____x_x___x_xx_(params __x_______xx__x__xxxx_xx[] groups) : base(groups)
            {
            }
        }

        internal static string __xxx_xxxx__x_xx_xx____(string text, System.Collections.Generic.List<__x__x_xx____x_x___x_xx_> matches, System.Func<__x__x_xx____x_x___x_xx_, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((__x__x_xx____x_x___x_xx_)match), count, start);
        }
    }
}
