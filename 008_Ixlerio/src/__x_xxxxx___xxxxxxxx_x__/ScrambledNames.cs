// Types that files of this part name and no file declares (under any name: no twin found), each with
// only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    // The kind of a format change; the members its callers name.
    public enum __x_xx__xx__xxxxxxx__xx
    {
        ______x__xxxxxx_xx____x_,
        ____x__xx___xxx__xxx___x,
        ____x_x___x__x__xx_xxxx_,
        ____x_xxx__x__xxxxx___,
        ____xx__xxx_x_x_____x,
        ____xx_xxx_____x_x__x___,
        ___x___xx_x_x_x_x_x_x__x,
        ___x__x_x_x_x__xx____x_x,
        ___xx_x___xxxx_xx_x_x,
        ___xx_xxxxx____xx_x___x,
        ___xxxx__xxxx_xx_x__x_x,
        __x_x_x_x__xx___xx_xxx__,
        __xx_x___x__xxxx_xxx__x_,
        __xx_x___xxxx_xxx__x_x__,
        __xxx___x__xx________xxx,
        __xxx_xxxx_xx___xxx____x,
        _x____x__x_x_xx__xx_xx__,
        _x____x_xx____x___xxxxxx,
        _x__xx____x_x_x_xx_____x,
        _x__xxxxx_x______xxxx__x,
        _x_x___x_xx__x_xxx_x_x_x,
        _x_x__xx__xx___x________,
        _x_xx____xx__xx__xxx_x,
        _x_xxx___xx_x_xxx_xx___,
        _x_xxxx_____x_x__x_,
        _xx__xxx____x_x_x_xxx__x,
        _xx__xxxx_____x_x_xxx__,
        _xx_x_xxxx___xx_x_xxxx__,
        _xx_xx_x__x___xxx_xxx_x_,
        _xx_xxx___xxx___x_x_xx_x,
        _xxx__x_xx__x_xxxxxx___x,
        _xxx__xx_x_x_x__xx____x,
        _xxxx__x__x_x_xx____x_x_,
        _xxxx_x_xx___x___x____x_,
        _xxxxx_x_xxxx_xxxxxx_
    }

    // A format change: its kind and whether it switches the format on (counted by _xx__xx_xxxxxx__xx__x_xx).
    public class _x___xx_x__xxxx_xx____x_
    {
        public __x_xx__xx__xxxxxxx__xx __xx_xx_xx_x_x__x__x____;
        public bool _x_xx__xx_xx__x_xxx_x;
    }
}

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    // Base of the parser of this folder that names it: Ixlerio.TextModel.MatchReplacer under the names its callers
    // give it: its match, its group and its replacement of a list of matches, handed on to MatchReplacer.
    public class __x_xxxx_xxx___x__xx : Ixlerio.TextModel.MatchReplacer
    {
        public class __xx__xxxxx_x__x_x_x__ : MatchGroup
        {
            public __xx__xxxxx_x__x_x_x__(int index, string value) : base(index, value)
            {
            }
        }

        public class __x__x_x_x_xx__xx_x___ : MatchResult
        {
            public __x__x_x_x_xx__xx_x___(params __xx__xxxxx_x__x_x_x__[] groups) : base(groups)
            {
            }
        }

        internal static string _x_xx_____x_xxx_xx__x(string text, System.Collections.Generic.List<__x__x_x_x_xx__xx_x___> matches, System.Func<__x__x_x_x_xx__xx_x___, string> replacer, int count = -1, int start = 0)
        {
            return Replace(text, matches.ConvertAll(match => (MatchResult)match), match => replacer((__x__x_x_x_xx__xx_x___)match), count, start);
        }
    }
}
