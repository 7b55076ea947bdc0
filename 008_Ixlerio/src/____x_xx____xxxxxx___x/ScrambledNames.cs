// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _____xxxx___x____xxxxxx_
    {
    }
    public class ___x__x_xx__x_____x__x_
    {
    }
}
