// Types that Diffing's event arguments name and no file declares (under any name: no twin found), with only
// what their callers use (none of their members); scrambled names as the callers write them.

namespace Ixlerio.Diffing
{
    public class __x_x____x__x___xx_x__
    {
    }
    public class __x_xxxxx__x_xx__xxx
    {
    }
}
