/*
 * Event arguments that carry one BusParams to brain refresh listeners.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

public class BrainBusEventArgs : EventArgs
{
    public BusParams Params { get; }

    public BrainBusEventArgs(BusParams busParams)
    {
        Params = busParams;
    }
}
