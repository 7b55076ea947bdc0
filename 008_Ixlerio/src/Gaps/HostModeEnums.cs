// Enums of the editor library that the desktop (015) files name qualified (Ixlerio.X.Member) and no file declares:
// each with the members its callers name, no other.

namespace Ixlerio
{
    /// <summary>The layout of the notes pane that Notes.ToggleNotesLayout switches (App.Settings.NotesLayout); the
    /// two versions of the command toggle OneColumn / TwoColumnWithSplitter and Compact / Normal.</summary>
    public enum NotesLayoutMode
    {
        OneColumn,
        TwoColumnWithSplitter,
        Compact,
        Normal
    }
}

namespace Ixlerio.Notes
{
    /// <summary>How a notes view shows its note (new NotesView(mode, ...) in the message and what's-new windows).</summary>
    public enum NotesViewMode
    {
        ReadOnly
    }
}

namespace Ixlerio.Rendering
{
}

namespace Ixlerio.Text
{
}

namespace Ixlerio.Editing
{
    /// <summary>The kind of text an editor view or search entry edits, and what a notes editor shows (its constructor,
    /// Editor.Mode), with the members the desktop's versions name.</summary>
    public enum EditorMode
    {
        PlainText,
        Plain,
        SingleLine,
        MultiLine,
        Rich,
        RichText,
        Rendered,
        Source
    }
}
