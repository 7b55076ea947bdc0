// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public class __x__x_xxxx____xxx____
    {
    }
    public class _xxx_xxxxxxx__xx_x___x_
    {
    }
}
