// Gap: the note commands of Commands/Notes (Print, ToggleShowWordCount ...) run on the text assistant that shows the note;
// TextAssistantCommandBase, PropertyBrowserCommand and TextAssistant are declared nowhere in the tree. Written from these callers with only
// the members they call; the assistant window that implements them is not in the tree.
// The note command base is the command base under another name: the project writes these four commands as commands
// too ([CommandId("Notes.Print")] class PrintCommand : NoteCommand in Desktop/Commands/Notes.cs, with IsChecked(CommandContext) for
// Notes.ToggleShowWordCount; [Command("Notes.Print")] class PrintCommand in Desktop/Notes/_xxx___xx__x__xxx____x_.cs beside commands on
// NotesCommand), each by the same id. So a note command is an AppCommand: run by its id, it runs on the text assistant in front,
// which hands itself in (TextAssistant.Active), and only while one is.
namespace WelreLio.CoreUi
{
    /// <summary>A note command: runs on the text assistant it is invoked from.</summary>
    public abstract class TextAssistantCommandBase : WelreLio.Desktop.Commands.AppCommand
    {
        public abstract void Run(TextAssistant parent);

        /// <summary>The command's check mark in the menu of the window.</summary>
        public virtual bool IsChecked(MenuWindow window) => false;

        public override bool IsChecked(CommandContext context) => IsChecked(new MenuWindow());

        public override bool CanExecute(CommandContext context) => TextAssistant.Active != null;

        protected override void Execute(CommandContext context) => Run(TextAssistant.Active);
    }

    /// <summary>A note command that shows the note's target in the property browser.</summary>
    public abstract class PropertyBrowserCommand : TextAssistantCommandBase
    {
    }

    /// <summary>The text assistant as the note commands reach it.</summary>
    public abstract class TextAssistant
    {
        /// <summary>The text assistant in front; null while none is shown.</summary>
        public static TextAssistant Active { get; set; }

        /// <summary>The text being assisted: its replace history.</summary>
        public abstract ITextAssistantBuffer textBuffer { get; }

        public abstract void Print();

        /// <summary>Shows the assisted note's target (or its first target) in the property browser.</summary>
        public abstract void OpenInPropertyBrowser(bool forFirstTarget);

        /// <summary>Opens what the property browser shows in the system's browser.</summary>
        public abstract void OpenInExternalBrowser();
    }

    public interface ITextAssistantBuffer
    {
        /// <summary>Shows or hides the word count of the text (AssemblyState.Preferences.ShowWordCount).</summary>
        void ToggleShowWordCount();
    }
}
