// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

// The text position __xxx_x___x__xxx__x_x_xx, the box state ____x_x_xxx__xx___x__x_x and the change source and
// kind that EncodedDiffArgs carries are Ixlerio.__xxxx__xx__x_xxxxxx___'s (global aliases there).

namespace CalsaVia
{
    public class WatchKind
    {
    }
    public class WatchMode
    {
    }
    public class WatchTarget
    {
    }
    public class WatchValue
    {
    }
}
