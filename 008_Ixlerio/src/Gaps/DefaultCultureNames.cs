// Gap: the abstract provider classes of this part (FrontAgent, PlatformBridge, ProviderBase, ExtensionBase, HostServiceBase
// and two scrambled copies)
// open their list of language codes with the default code of a text helper class that no file declares, one copy
// per namespace version. Only the member those files read is written. Its value is a constant string that stands
// in no file of the project: it is left unset (hidden string; the lists' first entry stays empty).
namespace WelreLio._xx_x__x__x_x__x_x_xx
{
    public static partial class __xxxxxxx_xxxx_xxxx_xxx
    {
        public static readonly string _x___x____x___xx__xx___x;
    }
}

namespace WelreLio._xxx______xxxxx_xx__xxx_
{
    public static partial class _____x__x___x_xxxx__x__
    {
        public static readonly string __x_x__xxxxxxx_xx_x____x;
    }
}

namespace WelreLio._xx___x___xxxxxx_xxxxxx
{
    public static partial class _xx_xx__x___x__xx___x_x
    {
        public static readonly string _x_x_xx_xxx____xxx__x___;
    }
}

namespace WelreLio.__xxx__x_x_xxx__xx_xx_xx
{
    public static partial class ____xxxxxx_x__xx________
    {
        public static readonly string _xxxx_x__x_x___x_x__;
    }
}

namespace WelreLio.__x__x_xx_xx_xx___x__x_
{
    public static partial class _x__xxxxxx__xxxxxx__x_x
    {
        public static readonly string ___xxxx_____x_x_x_x;
    }
}

namespace WelreLio.___x_xxx_x__x_x_____xxx
{
    public static partial class __x_x_xx__x_x_xxxxx___x_
    {
        public static readonly string __x_xx_xxxx__x_x_xxxx;
    }
}

namespace WelreLio.__xxxx_x__xx_x_xx_x_x___
{
    public static partial class _x_xx_____x_xx_x__xxx_x
    {
        public static readonly string _______x__x__xx_xxx_xx__;
    }
}
