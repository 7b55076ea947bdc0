/*
 * Runs the base class's shared text outline copy with false, the variant without notes.
 */
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Sys;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
    {
        protected override void Run(CommandInfo info)
        {
            Run(false);
        }
    }
}
