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

    /// <summary>How links between thoughts are drawn (the preferences' link style list).</summary>
    public enum LinkStyle
    {
        Curved,
        Straight
    }

    /// <summary>The list kind the notes organizer sets on the lines (Workflow/Actions/ActionLists: SetListType).</summary>
    public enum KListType
    {
        None,
        Bullets,
        Numbers,
        Checkbox
    }

    /// <summary>Where the notes editor moves the caret (MoveCaret).</summary>
    public enum CaretMove
    {
        LineEnd,
        NextLine,
        DocumentEnd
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
    /// <summary>The quality an HTML view renders in (HtmlControls.HtmlView's constructor in the tip and update dialogs).</summary>
    public enum RenderQuality
    {
        Fast
    }
}

namespace Ixlerio.Text
{
    /// <summary>The kind of text a markdown or text view edits (its constructor).</summary>
    public enum TextMode
    {
        MultiLine,
        ClientWrite
    }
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
