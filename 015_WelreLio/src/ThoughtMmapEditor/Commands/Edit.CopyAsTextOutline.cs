/*
 * Plain outline copy: runs the shared routine with notes left out.
 */
namespace WelreLio.ThoughtMmapEditor.Commands
{
    [Command("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextOutline
    {
        protected override void Execute(IExecutionContext context)
        {
            Execute(false);
        }
    }
}
