// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
    public class __xx___x_xxxx_xx__x__x
    {
    }
}
