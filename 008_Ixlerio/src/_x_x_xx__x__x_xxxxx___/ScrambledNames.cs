// Types that files of this part name in this namespace and no file declares under that name, each with
// only what its callers use; scrambled names as the callers write them.
global using _xx___x_xx_x_x__xxxxxxx = Ixlerio.TextModel.TextPosition;
using System;

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    // The text position the document engine's callers name _xx___x_xx_x_x__xxxxxxx (line, column, None, Shift, ordering)
    // is the built Ixlerio.TextModel.TextPosition under other names, whose copy this folder's TextPosition
    // file is; the name is joined to it above, and the None that SvgItem2.cs reads under this folder's name is handed on to it
    // (ScrambledTextPositionNames).

    internal static class ScrambledTextPositionNames
    {
        extension(Ixlerio.TextModel.TextPosition)
        {
            public static Ixlerio.TextModel.TextPosition None => Ixlerio.TextModel.TextPosition.None;
        }
    }
}

namespace Ixlerio._x_x_xx__x__x_xxxxx___
{
    // A saved selection (start, end, select position and the reflow start / end) that TextSelection.Load
    // (SvgItem2.cs) puts back; the fields as the callers name them.
    public class __xxx_xxxxx_xxxx__xx_x_
    {
        public _xx___x_xx_x_x__xxxxxxx _xxx__x_xx__xx______x_x;
        public _xx___x_xx_x_x__xxxxxxx _x_x_x________xxxx_xx_x_;
        public _xx___x_xx_x_x__xxxxxxx _x__x___x_xx____xx___x_;
        public _xx___x_xx_x_x__xxxxxxx __xx_x___xx_x_xxxxxx___x;
        public _xx___x_xx_x_x__xxxxxxx _xx__xxx_xxxxx_____x__xx;
    }
}
