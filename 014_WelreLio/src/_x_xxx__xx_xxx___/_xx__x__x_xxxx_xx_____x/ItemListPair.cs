using System.Collections.Generic;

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
