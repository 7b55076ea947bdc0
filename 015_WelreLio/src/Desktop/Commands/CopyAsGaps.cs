// Gap: the copy-as commands (Commands/CopyAsCommand.cs and Edit.CopyAsText / CopyAsMarkdown / CopyAsHTMLSource): the notes
// editor in front (Workspace.NotesEditor: its state's selection and permissions, the user who holds the note's lock, and the
// copy of the selection as text, markdown or HTML source) and whether the notes have the keyboard focus
// (FocusTracker.NotesHasFocus); declared nowhere. The notes pane in front hands in its editor and keeps the focus flag, as
// it hands in Workspace.ActiveNotes for the notes theme commands; none is handed in while no notes pane is open.
namespace WelreLio.Desktop
{
    public static partial class Workspace
    {
        /// <summary>The notes editor in front; null while none is.</summary>
        public static NotesEditorController NotesEditor { get; set; }
    }

    public static class FocusTracker
    {
        /// <summary>The notes editor in front has the keyboard focus.</summary>
        public static bool NotesHasFocus { get; set; }
    }

    /// <summary>A notes editor as the copy-as commands use it: its state, its lock, and the copy of its selection.</summary>
    public abstract class NotesEditorController
    {
        public NotesEditorState State { get; } = new NotesEditorState();

        /// <summary>The user who holds the note's lock; empty while nobody does.</summary>
        public string LockedBy { get; set; }

        public abstract void CopyAsText();

        public abstract void CopyAsMarkdown();

        public abstract void CopyAsHtmlSource();

        /// <summary>Cuts the notes' selection (Edit.Cut, CutGaps.cs); answers whether it did. An editor that can cut overrides it.</summary>
        public virtual bool TryCut() => false;
    }

    public class NotesEditorState
    {
        public NotesSelectionState Selection { get; } = new NotesSelectionState();

        public NotesPermissions Permissions { get; } = new NotesPermissions();

        /// <summary>The note is open read-only (Edit.Cut, CutGaps.cs).</summary>
        public bool IsReadOnly { get; set; }
    }

    public class NotesSelectionState
    {
        public bool HasText { get; set; }
    }

    public class NotesPermissions
    {
        public bool CanEdit { get; set; }
    }
}
