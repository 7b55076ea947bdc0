/*
 * Kinds of running application; Client is zero, so an unset value reads as Client.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum ApplicationKind
    {
        [UmbraPreserve]
        Client = 0,
        [UmbraPreserve]
        Server = 1,
        [UmbraPreserve]
        VulcanClient = 2,
    }
}
