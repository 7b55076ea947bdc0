// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    public class __x_xx_x_xx___x__x____xx
    {
    }
}
