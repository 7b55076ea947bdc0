/*
 * Filters search results by forgotten state: only forgotten, only not forgotten, or both.
 * OnlyForgotten is zero, so it is the default. Tags and Types are listed as further options.
 */
using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum SearchForgottenOption
    {
        [UmbraPreserve]
        OnlyForgotten = 0,
        [UmbraPreserve]
        OnlyNotForgotten = 1,
        [UmbraPreserve]
        BothForgottenAndNotForgotten = 2,
        [UmbraPreserve]
        Tags = 3,
        [UmbraPreserve]
        Types = 4
    }
}
