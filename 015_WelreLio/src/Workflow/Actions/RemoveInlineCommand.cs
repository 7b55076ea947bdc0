/*
 * A single command that removes inline formatting from the selection through the panel's
 * organizer, with no view invalidation after it.
 */
namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.RemoveInline")]
public class RemoveInlineCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Organizer.RemoveInlineFormatting();
}
