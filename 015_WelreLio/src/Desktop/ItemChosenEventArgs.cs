/*
 * Carries the identifier of the item the user picked, passed to handlers of the picker's
 * ItemChosen event.
 */
using System;
using Xwt;

namespace WelreLio.Desktop;

public class ItemChosenEventArgs : EventArgs
{
    public readonly string SelectedId;

    public ItemChosenEventArgs(string selectedId)
    {
        SelectedId = selectedId;
    }
}
