/*
 * Part of a partial class implementing IAllowProProvider, holding only a nested enum with four
 * members numbered from zero.
 */
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class __x_x_xx____x____xx_x_x : ____xx__x__x__x__x.IAllowProProvider
    {
        public enum ___x_xxx__x__x__xxx__x
        {
            __xxx___x_x_x_xxx___x_x,
            _x_____x_xx_xxx__xxxx__x,
            _x_xx_xx__x_x__xx_xxx__x,
            __xx__xx_xxxx__xx__xx_x_
        }
    }
}
