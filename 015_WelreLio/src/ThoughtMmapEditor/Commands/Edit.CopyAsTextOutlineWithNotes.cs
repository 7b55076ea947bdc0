/*
 * Runs the shared outline copy with notes included.
 */
namespace WelreLio.ThoughtMmapEditor.Commands
{
    [Command("Edit.CopyAsTextOutlineWithNotes")]
    public class CopyAsTextOutlineWithNotesCommand : CopyAsTextOutline
    {
        protected override void Execute(IExecutionContext context)
        {
            Execute(true);
        }
    }
}
