// Gap: the note commands of Commands/Notes (Print, ReplacePrevious ...) run on the text assistant that shows the note;
// TextAssistantCommandBase and TextAssistant are declared nowhere in the tree. Written from these callers with only
// the members they call; the assistant window that implements them is not in the tree.
namespace WelreLio.CoreUi
{
    /// <summary>A note command: runs on the text assistant it is invoked from.</summary>
    public abstract class TextAssistantCommandBase
    {
        public abstract void Run(TextAssistant parent);
    }

    /// <summary>The text assistant as the note commands reach it.</summary>
    public abstract class TextAssistant
    {
        /// <summary>The text being assisted: its replace history.</summary>
        public abstract ITextAssistantBuffer textBuffer { get; }

        public abstract void Print();
    }

    public interface ITextAssistantBuffer
    {
        /// <summary>Repeats (or, with undo, takes back) the last replacement.</summary>
        void RedoReplacing(bool undo);
    }
}
