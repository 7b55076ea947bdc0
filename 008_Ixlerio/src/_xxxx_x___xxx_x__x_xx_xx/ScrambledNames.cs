// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx
{
    public class _xxxxx________x_xxxx_x_
    {
    }
}
