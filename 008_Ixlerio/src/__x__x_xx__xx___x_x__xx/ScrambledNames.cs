// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{

}
