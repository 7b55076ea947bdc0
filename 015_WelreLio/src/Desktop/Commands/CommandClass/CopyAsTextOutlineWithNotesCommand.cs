/*
 * Runs the shared BaseExecute copy path with its flag set to true, bound to the
 * Edit.CopyAsTextOutlineWithNotes command.
 */
namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Edit.CopyAsTextOutlineWithNotes")]
    public class CopyAsTextOutlineWithNotesCommand : BaseCopyAsCommand
    {
        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            BaseExecute(true);
        }
    }
}
