// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public class _xxx_xx__x__xx__xxxx
    {
    }
}
