// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
// The position and selection are also named, unqualified, by Ixlerio.Editing.SelectionState.
global using _xxx_xx__x__xx__xxxx = Ixlerio.TextModel.TextPosition;
global using _xx_x_x___x____xxx_x_x_ = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_;
using System;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    // The text position of this folder (_xxx_xx__x__xx__xxxx: line, column, None, Shift, ordering) stood here: it is the built
    // Ixlerio.TextModel.TextPosition under other names (session 21); the name is joined to that one above.

    // A selection as SelectionState.CopyFrom reads it: start, end, select position and the highlighted range.
    public class _xx_x_x___x____xxx_x_x_
    {
        public _xxx_xx__x__xx__xxxx ____x_____xxx_xxx__x___x;
        public _xxx_xx__x__xx__xxxx ____x_x__x_xx__xxxx_x__x;
        public _xxx_xx__x__xx__xxxx _x____xx_xx_x_x_xxx___xx;
        public _xxx_xx__x__xx__xxxx _xx__xx_xx___x___x;
        public _xxx_xx__x__xx__xxxx _xx___x__x_xx__x_xxx_x_;
    }

    // Where a change comes from and the kind of change, as EvaluationEventArgs carries them (its twin
    // CalsaVia.EncodedDiffArgs carries them as Source and Context); the members this folder's callers name.
    public enum _x___x___xx___xx__xxx_x_
    {
        ___x__xxx__x___xxx__x_x,
        __x_x__x_xxx__x____xxx_x
    }

    public enum ____x__xxxx______xx_xxx
    {
        __xx_x_xxx__xxxxxxx_x__,
        __xxxxxxx__x___xxxxxx__x
    }
}
