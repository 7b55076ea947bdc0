// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_x__x__x_____xx_____
{
    public class _____xxx_____xxxx___x___
    {
    }
}
