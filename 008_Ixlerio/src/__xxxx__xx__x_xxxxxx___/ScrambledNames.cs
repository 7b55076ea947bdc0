// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public class __xxx_x___x__xxx__x_x_xx
    {
    }
}
