/*
 * An immutable event payload for a selection change, built only through two factories: one takes a
 * single selection and an offset, the other takes a main and an other selection and sets the
 * offset to zero.
 */
using System;

namespace Ixlerio.Editor;

public class SelectionChangedEventArgs : EventArgs
{
    public readonly __x_____xx____x_x____x_ MainSelection;
    public readonly int Offset;
    public readonly __x_____xx____x_x____x_ OtherSelection;

    /// <summary>
    /// FromSelection passes one value as both fields, so events from it compare a selection with
    /// itself here.
    /// </summary>
    public bool IsOtherSelectionChanged => OtherSelection != MainSelection;

    private SelectionChangedEventArgs(__x_____xx____x_x____x_ mainSelection, __x_____xx____x_x____x_ otherSelection, int offset)
    {
        MainSelection = mainSelection;
        OtherSelection = otherSelection;
        Offset = offset;
    }

    public static SelectionChangedEventArgs FromSelection(__x_____xx____x_x____x_ selection, int offset)
    {
        return new SelectionChangedEventArgs(selection, selection, offset);
    }

    public static SelectionChangedEventArgs FromSelections(__x_____xx____x_x____x_ mainSelection, __x_____xx____x_x____x_ otherSelection)
    {
        return new SelectionChangedEventArgs(mainSelection, otherSelection, 0);
    }
}
