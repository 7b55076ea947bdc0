// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_
{
    public class _x__xxxxx_xxxxxx_xxx_x_
    {
    }
}
