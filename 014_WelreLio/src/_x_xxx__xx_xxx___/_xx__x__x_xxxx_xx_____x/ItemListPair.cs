using System.Collections.Generic;
// The scrambled recording this pair holds is listed out as a copy of UndoStep (part.props).
using _x____xx__xxxx_xxx__x__x = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_.UndoStep;

namespace WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;

public sealed class ItemListPair
{
    public List<_x____xx__xxxx_xxx__x__x> FirstList { get; }

    public List<_x____xx__xxxx_xxx__x__x> SecondList { get; }

    public ItemListPair(List<_x____xx__xxxx_xxx__x__x> firstList, List<_x____xx__xxxx_xxx__x__x> secondList)
    {
        FirstList = firstList;
        SecondList = secondList;
    }
}
