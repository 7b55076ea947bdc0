// Gap: the size type that the classes of this folder name in CoreFx.System.Drawing under this name, declared nowhere;
// __x_xxx_x___xxxxx___xx__ multiplies its two measures for its buffer size.
namespace CoreFx.System.Drawing
{
    public struct _xx_x_x___x_x_xx_xxx_x_x
    {
        public int _xxxxx___x__xxxx_xx___x { get; set; }
        public int _xxxxxx_x___xx___xx__x__ { get; set; }
    }
}
