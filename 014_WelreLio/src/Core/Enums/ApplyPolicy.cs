/*
 * Two policies valued 1 and 2; zero, the default, names neither of them.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.Core.Enums
{
    public enum ApplyPolicy
    {
        [UmbraPreserve]
        Never = 1,
        [UmbraPreserve]
        Always = 2
    }
}
