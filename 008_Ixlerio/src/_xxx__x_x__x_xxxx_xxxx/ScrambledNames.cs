// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class __xx_x____xxxxxx_xx___x_
    {
    }
    public class _xxxx_x__x_x__x_x_x_xx
    {
    }
}

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class __x_x_xxxx___x_xx____xxx
    {
    }
}
