// Gap: the abstract provider base of this part (FrontAgent; its other versions PlatformBridge, ProviderBase, ExtensionBase,
// HostServiceBase, StorageProvider and two scrambled copies are listed as its copies, the second block below is the one that
// _x_x_xxxxxx_xxx_xxxxxx__.cs reads) opens their list of language codes with the default code of a text helper class that no file declares, one copy
// per namespace version. Only the member those files read is written. Its value is a constant string that stands
// in no file of the project: it is left unset (hidden string; the lists' first entry stays empty).
namespace WelreLio._xx_x__x__x_x__x_x_xx
{
    public static partial class __xxxxxxx_xxxx_xxxx_xxx
    {
        public static readonly string _x___x____x___xx__xx___x;
    }
}

namespace WelreLio.__xxx__x_x_xxx__xx_xx_xx
{
    public static partial class ____xxxxxx_x__xx________
    {
    }
}
