// Gap: the paragraph and text styles that the notes editor's style commands set (015 Desktop/NotesCommands: Notes.Title,
// Notes.Heading1 ... context.Editor.SetParagraphStyle(Ixlerio.ParagraphStyle.Heading1); Notes.Bold ...
// context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Bold)); declared nowhere in these forms (BlockType has no Title/Subtitle).
namespace Ixlerio
{
    /// <summary>The style of a paragraph in a note.</summary>
    public enum ParagraphStyle
    {
        Normal,
        Title,
        Subtitle,
        Heading1,
        Heading2,
        Heading3,
        Heading4,
        Code
    }

    /// <summary>An inline style of text in a note, switched on and off on the selection.</summary>
    public enum TextStyle
    {
        Bold,
        Italic,
        Code
    }
}
