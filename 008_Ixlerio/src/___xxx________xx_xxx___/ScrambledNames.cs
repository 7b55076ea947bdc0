// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.___xxx________xx_xxx___
{
    public class _xx_x_____xxxx_x_____xx_
    {
    }
}
