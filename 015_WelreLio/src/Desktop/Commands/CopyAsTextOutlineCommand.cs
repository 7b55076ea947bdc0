/*
 * Edit.CopyAsTextOutline command, which copies the thought outline with notes excluded.
 */
namespace WelreLio.Desktop.Commands
{

[Command("Edit.CopyAsTextOutline")]
public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
{
	protected override void Execute(CommandContext context)
	{
		Execute(  false );
	}
}
}
