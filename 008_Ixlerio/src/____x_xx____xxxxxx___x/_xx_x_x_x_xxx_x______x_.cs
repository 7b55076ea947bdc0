/*
 * Plain data holder with no validation: two ints, two nullable ints that can be left as null to
 * mean no value, and one bool, all freely settable.
 */
namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class _xx_x_x_x_xxx_x______x_
    {
        public int _x_x______xxx__xx___x_x { get; set; }
        public int? __x_xx______x_xx_x_x____ { get; set; }
        public int? _x_xxx_____x_xx__xxxxxxx { get; set; }
        public int ____xx_xx__x__x_xxxxxx_ { get; set; }
        public bool _x_x_xxxx_xx_____xx_x_x_ { get; set; }
    }
}
