/*
 * Lists account providers; only Google exists, at 1, so the default zero is unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum AccountProvider
    {
        [UmbraPreserve]
        Google = 1
    }
}
