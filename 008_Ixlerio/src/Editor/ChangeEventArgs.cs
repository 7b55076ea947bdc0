/*
 * An immutable event payload for one change: a source, start and end positions, primary and final
 * flags, and kind and reason values, all set once by the constructor.
 */
using System;

namespace Ixlerio.Editor;

public class ChangeEventArgs : EventArgs
{
    public readonly int Start;
    public readonly int End;
    public readonly bool IsPrimary;
    public readonly bool IsFinal;
    public readonly __x__x_xxxx____xxx____ Reason;
    public readonly _xxx_xxxxxxx__xx_x___x_ Kind;
    public readonly ____x_x_x____x_x_x_x__xx Source;

    public ChangeEventArgs(____x_x_x____x_x_x_x__xx source, int start, int end, bool isPrimary, bool isFinal, _xxx_xxxxxxx__xx_x___x_ kind, __x__x_xxxx____xxx____ reason)
    {
        Source = source;
        Start = start;
        End = end;
        IsPrimary = isPrimary;
        IsFinal = isFinal;
        Kind = kind;
        Reason = reason;
    }
}
