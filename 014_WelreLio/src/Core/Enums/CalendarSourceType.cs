/*
 * Only one source, Google at 1, so zero is left unnamed.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum CalendarSourceType
    {
        [UmbraPreserve]
        Google = 1,
    }
}
