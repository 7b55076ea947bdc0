// Members that files of this folder name and no file declares; scrambled names as the callers write them.
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xxxxx____x_x_x___xx_xx_
    {
        // The fields of the nested entry that its constructor sets (kind, two ints, state) and the class reads
        // back (kind and second); no part of the class declares them.
        private partial class __x_xxxxxxxx_____xxx_xx
        {
            internal __xx____xx___x___x_____ _xx___x_xxx__xxxx_x__x__;
            internal int _x_x_x___x_xxxx__xxxxxxx;
            internal int _x_x_xx_x_____x___x_x___;
            internal _x___xxx_x_xxxx__xx__x__ __xx_x_x_x_x___x____x___;
        }
    }
}

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    // The kind of a markup token (FlagCounter counts them, the HTML writer maps each to its tag); the members
    // the folder's files name.
    public enum __xxxx_x__x_xxxx____x___
    {
        ____x__xxx_xxxxxx__xxxx, ____x_xx_xxxx______xx__x, ____x_xxx_xx_xxx_xxxxxx, ___xxxxx_xx___xxx_xxxxx,
        __x____xx__x____x_xx, __x__xxxx___x_x_xx_xxx__, __xxx_x_xx_x_x_x___xxxx_, _x____x_xx__x__xx__xx___,
        _x___xxxxxx_x_xxxxxxxxx_, _x_x__x_x____x_xxx_x__, _x_xxx__x___xxx_x_x_xx_, _xx___x__xxx_x___x_xxxx_,
        _xx___xx_____xx__x__xxxx, _xxx__x_x__x___xxxx_x_, _xxx_x_x____xx__x_x_xx_x, _xxxx_xx___xxx_xxxx_x__x,
        _xxxxx_xx__________xx___, _xxxxxx_xx____x_xxx____
    }

    // A markup token: its kind, whether it opens (true) or closes the kind, its level / position, its link
    // target and its value, as the folder's files read them.
    public struct ____x_x__x_x__xxxx_xxx_x
    {
        public __xxxx_x__x_xxxx____x___ ___x_x_xxx__xxx_xxx_xx_x;
        public bool __xx_xx__xx_____xx_;
        public int ____x__x___x__x_x__xx_;
        public string _x_x__x_xxx__xx__x_xxx_;
        public string _____x_x___x____xxxxxxx;
    }
}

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
    public class ___xx__x__x_x____x_x_xxx
    {
    }
}
