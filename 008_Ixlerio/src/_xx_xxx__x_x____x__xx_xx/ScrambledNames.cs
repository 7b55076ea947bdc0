// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public class __xxx__x_xxx__xxx__x___x
    {
    }
}
