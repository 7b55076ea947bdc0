/*
 * Holds three settable values with no logic: one _xxxxx__xx_x__x_____xx_ and two strings.
 */
namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _x_x_xx__x__x_____xx_
    {
        public _xxxxx__xx_x__x_____xx_ _xxx_xxxx__x__x_x_____ { get; set; }
        public string __xx_x___x__xxx_____x__ { get; set; }
        public string __x___xx____x_xxxx_x_xx { get; set; }
    }
}
