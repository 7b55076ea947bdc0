/*
 * Copies the outline as text through the base class, passing true where the plain variant passes
 * false.
 */
namespace WelreLio.Commands
{
    [Handle("Edit.CopyAsTextOutlineWithNotes")]
    public class CopyAsTextOutlineWithNotes : CopyAsTextOutlineBase
    {
        protected override void DoExecute(CommandContext context)
        {
            DoExecute(true);
        }
    }
}
