// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace DocumentRendering.Formatting
{
    public class CellReference
    {
    }
    public class DiffSettings
    {
    }
}

namespace Ixlerio
{
    // The kinds of two settings of Ixlerio.Settings (Mode and Style), named with one member each.
    public enum ___x_x_x_xxxxx_xxx_x_x__
    {
        __xx__xxx__xxxxxxxx___xx
    }

    public enum ______xx___x___x____xx_x
    {
        _x_xxx_xxxxxx_xx_x__x
    }
}
