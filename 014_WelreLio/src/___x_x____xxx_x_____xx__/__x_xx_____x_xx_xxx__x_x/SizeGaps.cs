// Gap: the size type that the classes of this folder name in CoreFx.System.Drawing under this name, declared nowhere;
// __x_xxx_x___xxxxx___xx__, which multiplied its two measures for its buffer size, is listed out as a copy, so no built
// file reads a member of it.
namespace CoreFx.System.Drawing
{
    public struct _xx_x_x___x_x_xx_xxx_x_x
    {
    }
}
