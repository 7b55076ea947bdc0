// Members that files of this folder name and no file declares; scrambled names as the callers write them.
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xxxxx____x_x_x___xx_xx_
    {
        // The fields of the nested entry that its constructor sets (kind, two ints, state) and the class reads
        // back (kind and second); no part of the class declares them.
        private partial class __x_xxxxxxxx_____xxx_xx
        {
            internal __xx____xx___x___x_____ _xx___x_xxx__xxxx_x__x__;
            internal int _x_x_x___x_xxxx__xxxxxxx;
            internal int _x_x_xx_x_____x___x_x___;
            internal _x___xxx_x_xxxx__xx__x__ __xx_x_x_x_x___x____x___;
        }
    }
}
