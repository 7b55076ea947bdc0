// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
    public class _x_xxx_x_x_x_x__x___
    {
    }
}
