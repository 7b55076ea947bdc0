/*
 * Copies the notes editor's selection as Markdown, under the copy-as enablement rules it inherits.
 */
namespace WelreLio.Desktop.Commands;
using WelreLio.Commanding;

[Command("Edit.CopyAsMarkdown")]
public class CopyAsMarkdownCommand : CopyAsCommand
{
    protected override void Execute(CommandContext context)
    {
        Workspace.NotesEditor.CopyAsMarkdown();
    }
}
