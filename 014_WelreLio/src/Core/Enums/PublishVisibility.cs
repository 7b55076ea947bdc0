/*
 * Visibility levels with Undefined at zero, then Private through Discoverable numbered 1 to 4.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum PublishVisibility
    {
        [UmbraPreserve]
        Undefined = 0,
        [UmbraPreserve]
        Private = 1,
        [UmbraPreserve]
        Unlisted = 2,
        [UmbraPreserve]
        Public = 3,
        [UmbraPreserve]
        Discoverable = 4,
    }
}
