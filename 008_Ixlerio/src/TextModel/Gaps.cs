// Types that the TextModel files name and no file declares.
namespace Ixlerio.TextModel
{
    /// <summary>The kind of an edit (TextEdit.Kind); the members its callers name.</summary>
    public enum EditKind
    {
        None,
        Backspace,
        Delete,
        JoinLines
    }
}
