using System.Text;

// Types that UI/TerminalView/TextEditorView.cs names and no file declares (no twin under a readable name), with only
// what it uses.
namespace Ixlerio.Terminal
{
    /// <summary>The input modes of the terminal views: the mode their input is taken in, which a view records before
    /// its wrapper view takes mouse input.</summary>
    public static class InputModes
    {
        public static class Settings
        {
            public const string EditorMode = nameof(EditorMode);

            public static string CurrentMode { get; set; }
        }
    }

    /// <summary>
    /// A terminal view hosted in a wrapper view: the text it edits, the handler its input goes to, and its buffer
    /// (made on the first resize).
    /// </summary>
    public abstract class TerminalViewBase
    {
        protected readonly IIxlerioWrapperView WrapperView;

        protected TerminalViewBase(IIxlerioWrapperView wrapperView)
        {
            WrapperView = wrapperView;
        }

        public StringBuilder TextEditing { get; } = new StringBuilder();

        public Ixlerio.UI.Controls.TextInputHandler InputHandler { get; set; }

        public TerminalBuffer Buffer { get; private set; }

        public abstract bool IsEditable { get; set; }

        public virtual void OnResize(int width, int height)
        {
            if (Buffer == null) Buffer = new TerminalBuffer();
        }
    }

    /// <summary>A terminal view's buffer: its margins, whether it wraps words, and its scroll position.</summary>
    public class TerminalBuffer
    {
        public (int Left, int Top, int Right, int Bottom) Margins { get; private set; }
        public bool WordWrap { get; set; }
        public int ScrollPosition { get; private set; }

        public void SetMargins(int left, int top, int right, int bottom)
        {
            Margins = (left, top, right, bottom);
        }

        public void ScrollTo(int position)
        {
            ScrollPosition = position;
        }
    }
}

namespace Ixlerio.UI.Controls
{
    /// <summary>Takes a terminal view's typed input for the text it edits; whether the input is shown as typed.</summary>
    public class TextInputHandler
    {
        public readonly StringBuilder Target;
        public readonly bool DisplayInput;

        public TextInputHandler(StringBuilder target, bool displayInput)
        {
            Target = target;
            DisplayInput = displayInput;
        }
    }
}
