// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

namespace Ixlerio.__x_x__x__x_____xx_____
{
    // Its built caller PositionedReport.cs went out in session 21 (a copy of Data_Structures.cs's Span); it stays for
    // _x_xx_x_x_xx_x___x_x_.cs of this folder, not built yet (slice r008).
    public class _____xxx_____xxxx___x___
    {
    }
}
