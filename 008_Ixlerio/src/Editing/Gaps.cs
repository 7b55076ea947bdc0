// Types that the Ixlerio.Editing files name and no file declares; only what they use.
namespace Ixlerio.Editing
{
    /// <summary>A saved state of a text selection that TextSelection.Restore puts back: its start, end and
    /// caret and the marked start / end.</summary>
    public class SelectionSnapshot
    {
        public TextPosition Start;
        public TextPosition End;
        public TextPosition Caret;
        public TextPosition MarkedStart;
        public TextPosition MarkedEnd;
    }
}
