// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public class __xx___xxxx____x_x_xx_x_
    {
    }
}

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public class __x__x___x_xxxxx_xxx__x_
    {
    }
}
