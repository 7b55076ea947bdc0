/*
 * Copies the items gathered by the base class as a text outline, passing false as includeNotes.
 */
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x.EditCommands
{
    [______x_x__xxx___xxx__x_("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
    {
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            CopyOutline(false);
        }
    }
}
