// Members that files of this folder name and no file declares; scrambled names as the callers write them.
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class __xxx___xx_x_x_xx_xxxx__ : Ixlerio.TextModel.MatchReplacer
    {
        public class __xx_x_xxxxxxxx__x__xx__ : MatchGroup
        {
            public __xx_x_xxxxxxxx__x__xx__(int index, string value) : base(index, value)
            {
            }
        }

        public class _x_xxxxx_xxx___x_xxxx__x : MatchResult
        {
            public _x_xxxxx_xxx___x_xxxx__x(params __xx_x_xxxxxxxx__x__xx__[] groups) : base(groups)
            {
            }
        }

        internal static string __xxx_x_x__x______x____(string text, System.Collections.Generic.List<_x_xxxxx_xxx___x_xxxx__x> matches, System.Func<_x_xxxxx_xxx___x_xxxx__x, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((_x_xxxxx_xxx___x_xxxx__x)match), count, start);
        }
    }
}

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    // The text range the remarker formats (RemarkRange in its readable copy Remarkers/RemarkerMarkdown.cs: a
    // selection's start and end), declared nowhere; the built 015 holder _____xx____xx_____x_xx__ only stores one,
    // so it has no member yet.
    public class RemarkRange
    {
    }
}
