/*
 * Tells client (0) from server (1), so the default value is Client.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum ProtocolSide
    {
        [UmbraPreserve] Client = 0,

        [UmbraPreserve] Server = 1
    }
}
