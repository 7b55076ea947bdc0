/*
 * Declares a class whose only member is a nested enum with three values.
 */
namespace WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____
{
    public class ___x_xxx_xxx_xxx_x_xxxxx
    {
        #region _xx_____xx__xx_x__xxx__

        /// <summary>
        /// Explicit values 0 to 2 keep each member's integer fixed when cast or stored.
        /// </summary>
        public enum _xx_____xx__xx_x__xxx__
        {
            ____xx_x_xxxxx_xxxx_xxxx = 0,
            _xx__xxx__xx__xx___x_xx = 1,
            __x_x_xxxxxxxxx_xxxxxxxx = 2
        }

        #endregion
    }
}
