// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._x_xx__xxxx_x__x__x___
{
    public class _x______x_xx____x_x_x_xx
    {
    }
}
