/*
 * Runs the shared outline copy without notes and inherits enablement from the base class.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
    {
        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            CopyAsTextOutline(false);
        }
    }
}
