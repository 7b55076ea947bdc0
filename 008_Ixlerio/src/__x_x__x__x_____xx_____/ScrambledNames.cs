// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_x__x__x_____xx_____
{
    // Named by _x_xx_x_x_xx_x___x_x_.cs of this folder, not built (PositionedReport.cs, which named it too, is listed out
    // as a copy of Data_Structures.cs's Span).
    public class _____xxx_____xxxx___x___
    {
    }
}
