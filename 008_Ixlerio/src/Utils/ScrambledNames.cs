// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them. The two aliases:
// types of Ixlerio._xxx__x_x__x_xxxx_xxxx (_xxx__x_x__x_xxxx_xxxx/ScrambledNames.cs) that these files name too.
global using __xx_x____xxxxxx_xx___x_ = Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_;
global using __x_x_xxxx___x_xx____xxx = Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx;

namespace Ixlerio.Utils
{
}
