// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.Utils
{
    public class __xx_x____xxxxxx_xx___x_
    {
    }
}

namespace Ixlerio.Utils
{
    public class __x_x_xxxx___x_xx____xxx
    {
    }
    public class _xxx___xxx_xx__x
    {
    }
    public class _xxx_xxxxx_xx_____x__xx_
    {
    }
}
