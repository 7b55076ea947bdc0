/*
 * Base for the copy-as commands, which show only when they are enabled: a brain is open, the notes
 * editor has focus and selected text, editing is permitted, and no one holds the editor's lock.
 */
namespace WelreLio.Desktop.Commands;
using WelreLio.Commanding;

public abstract class CopyAsCommand : BrainCommand
{
    public override bool IsVisible(CommandContext context) => IsEnabled(context);

    public override bool IsEnabled(CommandContext context)
    {
        return HasBrain && FocusTracker.NotesHasFocus &&
            Workspace.NotesEditor.State.Selection.HasText &&
            (Workspace.NotesEditor.State.Permissions.CanEdit &&
            string.IsNullOrEmpty(Workspace.NotesEditor.LockedBy));
    }
}
