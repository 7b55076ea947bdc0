/*
 * Copies the notes editor's selection as plain text, under the copy-as enablement rules it
 * inherits.
 */
namespace WelreLio.Desktop.Commands;
using WelreLio.Commanding;

[Command("Edit.CopyAsText")]
public class CopyAsTextCommand : CopyAsCommand
{
    protected override void Execute(CommandContext context)
    {
        Workspace.NotesEditor.CopyAsText();
    }
}
