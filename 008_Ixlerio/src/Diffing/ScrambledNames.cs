// Types that Diffing's event arguments name and no file declares (under any name: no twin found), with only
// what their callers use (none of their members); scrambled names as the callers write them.

namespace Ixlerio.Diffing
{
    public class __xx_xxxx___xx____xx__x_
    {
    }
    public class _xxxx_xx_xx__x_x_x_x_xxx
    {
    }
    public class __x_x____x__x___xx_x__
    {
    }
    public class __x_xxxxx__x_xx__xxx
    {
    }
}
