/*
 * Plain holder pairing two _xx_x_x_x_xxx_x______x_ values with one long.
 */
namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _xxxxx__xx_x__x_____xx_
    {
        public _xx_x_x_x_xxx_x______x_ _x_xxxxxxxx___xx_xxx_xxx { get; set; }
        public _xx_x_x_x_xxx_x______x_ _xx______xxxx_x_xxxxxx { get; set; }
        public long _x__x_x_____x___x_xxxxxx { get; set; }
    }
}
