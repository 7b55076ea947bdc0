/*
 * Runs the base class's shared text outline copy with true, the variant that includes notes.
 */
namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Edit.CopyAsTextOutlineWithNotes")]
    public class CopyAsTextOutlineWithNotesCommand : CopyAsTextOutlineCommandBase
    {
        protected override void Run(CommandInfo info)
        {
            Run(true);
        }
    }
}
