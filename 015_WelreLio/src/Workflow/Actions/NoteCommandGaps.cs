// Gap: the base of the notes commands of WelreLio.Workflow.Actions ([DisplayName("Notes.RemoveInline")] class
// RemoveInlineCommand : NoteCommand, Execute(NotesPanel panel) => panel.Organizer.RemoveInlineFormatting()) and the notes
// panel they run on, declared nowhere. They are the notes editor's commands of WelreLio.Desktop.NotesCommands under other
// names (the readable twin Notes/NotesFormatCommands.cs runs Notes.RemoveInline on the notes in front as well): a note
// command is an EditorCommand, and its panel is the notes editor context in front that the notes editor hands in
// (EditorCommand.ActiveContext), whose editor is the panel's organizer. [DisplayName("..")] names the command the class
// stands for, as [Command("..")] does: it is the built command attribute under another name (as in
// Commands/CommandMarkerNames.cs). RemoveInlineFormatting takes every inline style off the selection: the editor keeps
// the selection's inline styles (NotesFoldingEditor.SelectionTextStyles, Desktop/NotesCommands/NotesStyleGaps.cs).
global using DisplayNameAttribute = WelreLio.CommandAttribute;
using WelreLio.Desktop.NotesCommands;

namespace WelreLio.Workflow.Actions
{
    public abstract class NoteCommand : EditorCommand
    {
        public abstract void Execute(NotesPanel panel);

        public override void Execute(NotesEditorContext context) => Execute(new NotesPanel(context));
    }

    /// <summary>The notes in front as the note commands take them: the notes editor context, its editor as the organizer.</summary>
    public class NotesPanel
    {
        private readonly NotesEditorContext _context;

        public NotesPanel(NotesEditorContext context)
        {
            _context = context;
        }

        public NotesFoldingEditor Organizer => _context.Editor;
    }
}

namespace WelreLio.Desktop.NotesCommands
{
    public abstract partial class NotesFoldingEditor
    {
        /// <summary>Takes every inline style off the selected text.</summary>
        public virtual void RemoveInlineFormatting()
        {
            SelectionTextStyles.Clear();
        }
    }
}
