/*
 * Copies the notes editor's selection as HTML source, under the copy-as enablement rules it
 * inherits.
 */
namespace WelreLio.Desktop.Commands;
using WelreLio.Commanding;

[Command("Edit.CopyAsHTMLSource")]
public class CopyAsHtmlSourceCommand : CopyAsCommand
{
    protected override void Execute(CommandContext context)
    {

        Workspace.NotesEditor.CopyAsHtmlSource();
    }
}
