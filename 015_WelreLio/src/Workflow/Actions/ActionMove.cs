/*
 * Indent and outdent commands that call the panel's Indent with +1 or -1 and leave the change
 * itself to NotesPanel.
 */
namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.Indent")]
public class IndentCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Indent(1);
}

[DisplayName("Notes.Outdent")]
public class OutdentCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Indent(-1);
}
