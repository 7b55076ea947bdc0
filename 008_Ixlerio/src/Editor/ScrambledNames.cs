// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them. The two aliases:
// types of Ixlerio._xx_xxxxxxxx__xxxx___xx (_xx_xxxxxxxx__xxxx___xx/ScrambledNames.cs) that these files name too.
global using __x__x_xxxx____xxx____ = Ixlerio._xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____;
global using _xxx_xxxxxxx__xx_x___x_ = Ixlerio._xx_xxxxxxxx__xxxx___xx._xxx_xxxxxxx__xx_x___x_;

namespace Ixlerio.Editor
{
}
