// Gap: the base of the notes editor's commands of WelreLio.Desktop.NotesCommands ([Command("Notes.ToplevelStyleLabel")] class
// ... : EditorCommand, Execute(NotesEditorContext), ShowInCommandPalette) and the notes editor context they run on; declared
// nowhere. The notes editor in front hands its context in through EditorCommand.ActiveContext; run through the command
// manager, an editor command runs on that context and is enabled only while there is one.
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.NotesCommands
{
    public abstract class EditorCommand : AppCommand
    {
        /// <summary>The context of the notes editor in front; null while none is.</summary>
        public static NotesEditorContext ActiveContext { get; set; }

        public virtual bool ShowInCommandPalette => true;

        public abstract void Execute(NotesEditorContext context);

        public override bool CanExecute(CommandContext context) => ActiveContext != null;

        protected override void Execute(CommandContext context) => Execute(ActiveContext);
    }

    /// <summary>The notes editor a command runs on.</summary>
    public class NotesEditorContext
    {
    }
}
