/*
 * Event data pairing a Guid with a SearchableEntityType value; both fields are set once in the
 * constructor and are read-only afterwards.
 */
using System;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public class GuidItemEventArgs : EventArgs
{
    public readonly Guid Id;

    public readonly WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType Item;

    public GuidItemEventArgs(Guid id, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.SearchableEntityType item)
    {
        Id = id;
        Item = item;
    }
}
