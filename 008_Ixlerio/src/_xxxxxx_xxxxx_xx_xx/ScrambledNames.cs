// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public class ____x______x____x__xx
    {
    }
}
