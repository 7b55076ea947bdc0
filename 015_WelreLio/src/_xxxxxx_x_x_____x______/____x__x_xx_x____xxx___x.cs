/*
 * Wraps one _xxxxxx_____xx__xxx__ value, given at construction and replaceable later through the
 * public setter.
 */
using WelreLio._xxxxxx_x_x_____x______;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class ____x__x_xx_x____xxx___x
    {
        public _xxxxxx_____xx__xxx__ _xxx_x____xxx___xx__xx { get; set; }

        public ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__ value)
        {
            _xxx_x____xxx___xx__xx = value;
        }
    }
}
