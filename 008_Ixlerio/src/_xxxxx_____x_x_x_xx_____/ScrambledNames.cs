// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    public class __xxx__xx______x_____
    {
    }
}
