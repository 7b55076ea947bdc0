using System;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public class GuidItemEventArgs : EventArgs
{
    public readonly Guid Id;

    public readonly WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x Item;

    public GuidItemEventArgs(Guid id, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x____xxxx__x__x_x item)
    {
        Id = id;
        Item = item;
    }
}
