/*
 * Copies the outline as text through the base class, passing false where the notes variant passes
 * true.
 */
namespace WelreLio.Commands
{
    [Handle("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutline : CopyAsTextOutlineBase
    {
        protected override void DoExecute(CommandContext context)
        {
            DoExecute(false);
        }
    }
}
