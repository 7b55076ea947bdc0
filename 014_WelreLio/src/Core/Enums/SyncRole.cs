/*
 * Sync roles 0 to 2, with Client as the default.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum SyncRole
    {
        [UmbraPreserve]
        Client = 0,
        [UmbraPreserve]
        Server = 1,
        [UmbraPreserve]
        VulcanClient = 2,
    }
}
