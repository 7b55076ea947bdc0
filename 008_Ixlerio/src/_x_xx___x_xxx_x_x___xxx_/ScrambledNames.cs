// Types that files of this folder name and no file declares (under any name: no twin found), each
// with only what its built callers use; scrambled names as the callers write them.

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
}
