// Types that files of this folder name and no file declares (under any name: no twin found), each
// with only what its built callers use; scrambled names as the callers write them.

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    // An entry of IndexRange (paired with its offset).
    public class _____x_xxxxxx____x___xx_
    {
    }
}
