/*
 * Defines the event data for a chosen item, which carries only the chosen item's name.
 */
using System;
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class ItemChosenEventArgs : EventArgs {
    public readonly string Name;

    public ItemChosenEventArgs(string name) {
        Name = name;
    }
}
