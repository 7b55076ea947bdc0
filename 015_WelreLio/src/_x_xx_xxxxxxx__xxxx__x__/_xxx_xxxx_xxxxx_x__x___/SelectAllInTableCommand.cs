/*
 * Looks up an object from the _x_x__xxx___xx____xxx_x of the current selection start, takes two
 * end positions from it and passes them to SetSelection with true. Both predicates require
 * __x_xx_____xxxxx__xxx__x to be non-null with ____x__xxx_x____x__x_x_ set, plus
 * __x__x__xx_______x_x.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.SelectAllInTable")]
    public class SelectAllInTableCommand : __x__xxx_x_x_xx_x_xx____
    {
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx target) { return __x_xx_____xxxxx__xxx__x != null && __x_xx_____xxxxx__xxx__x.____x__xxx_x____x__x_x_ && __x__x__xx_______x_x; }
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx target) { return _x_xx___xx_xxxx_x_xx(target); }

        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            _x_xx___x_xxx_x_x___xxx_.__x____xxx_xxxxx_x_xx table = _xx____x__x___x___xx_x_._xxx_x__xxx_____xx__xx_.__xx_xxxx_x_xx_xx_xx__xx(_xx____x__x___x___xx_x_._xxx_x__xxx_____xx__xx_.Selection.Start._x_x__xxx___xx____xxx_x);
            ___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ firstCell = table.__x__xxxx_xx_x_x___xxxx_(1, 0)._xx__x______x_xx_xxx_x_x;
            // The first index runs from 1 to count - 2 and the second from 0 to count - 1. For
            // example, with __x__xxxxxxxxx_xx_x_x__ = 5 and _xx_x__x_xxxxxx_x__xxx = 3, the ends
            // are (1, 0) and (3, 2).
            ___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ lastCell = table.__x__xxxx_xx_x_x___xxxx_(table.__x__xxxxxxxxx_xx_x_x__ - 2, table._xx_x__x_xxxxxx_x__xxx - 1).__xx_xx_x________x____x;
            _xx____x__x___x___xx_x_._xxx_x__xxx_____xx__xx_.SetSelection(firstCell, lastCell, true);
        }
    }
}
