/*
 * Holds one value of type __xxx_xxxx__xx_xxxx___xx. The value is given at construction and can be
 * replaced later through the public setter.
 */
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class __x_xxx____xxx_xx_xx_xx_
    {
        public __xxx_xxxx__xx_xxxx___xx _______x_______x_x__x__x { get; set; }

        public __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx _xxxx_xxxx_x____x__xx_x_)
        {
            _______x_______x_x__x__x = _xxxx_xxxx_x____x__xx_x_;
        }
    }
}
