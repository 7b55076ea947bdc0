// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._x______xx__xxxxxxx_xxx
{
    public class ___xxx____x____xx___x__
    {
    }
}
