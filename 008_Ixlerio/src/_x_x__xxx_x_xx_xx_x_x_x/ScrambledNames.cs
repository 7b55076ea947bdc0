// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.
// The position and selection are also named, unqualified, by Ixlerio.Editing.SelectionState.
global using _xxx_xx__x__xx__xxxx = Ixlerio.TextModel.TextPosition;
global using _xx_x_x___x____xxx_x_x_ = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_;
using System;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    // The text position of this folder (_xxx_xx__x__xx__xxxx: line, column, None, Shift, ordering) is the built
    // Ixlerio.TextModel.TextPosition under other names; the name is joined to that one above.

    // The type the built ItemMetrics names (its Kind); the five positions that SelectionState.CopyFrom read of it
    // (a copy's saved selection: the built one is Ixlerio.Editing.TextSelection with its SelectionSnapshot) are gone.
    public class _xx_x_x___x____xxx_x_x_
    {
    }
}
