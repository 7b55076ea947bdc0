// Gap: the base of the notes editor's commands of WelreLio.Desktop.NotesCommands ([Command("Notes.ToplevelStyleLabel")] class
// ... : EditorCommand, Execute(NotesEditorContext), ShowInCommandPalette) and the notes editor context they run on; declared
// nowhere. The notes editor in front hands its context in through EditorCommand.ActiveContext; run through the command
// manager, an editor command runs on that context and is enabled only while there is one.
// The context's editor and document (Notes.CollapseAll / CollapseHere / CollapseAllExceptHere / ExpandAll / ExpandHere /
// ExpandCollapseToggle: collapse, expand and toggle paragraphs at the caret or the selection, the document at once, and ask
// the folding whether a paragraph is expanded) are declared nowhere too; the notes editor hands them in with its context.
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

    /// <summary>The notes editor a command runs on: the editor and the document it shows.</summary>
    public partial class NotesEditorContext
    {
        public NotesFoldingEditor Editor { get; set; }

        public object Document { get; set; }
    }

    /// <summary>The folding side of the notes editor as the expand/collapse commands use it; paragraphs are given by index.</summary>
    public abstract partial class NotesFoldingEditor
    {
        public NotesEditorSelection Selection { get; } = new NotesEditorSelection();

        public abstract NotesFolding Folding { get; }

        public abstract void Collapse(int paragraph);

        public abstract void Expand(int paragraph);

        public abstract void ToggleExpanded(int paragraph, bool animate);

        /// <summary>Collapses every paragraph but those from the first to the last given.</summary>
        public abstract void CollapseAllExcept(int firstParagraph, int lastParagraph);

        public abstract void CollapseAll(object document);

        public abstract void ExpandAll(object document);
    }

    public abstract class NotesFolding
    {
        public abstract bool IsExpanded(int paragraph);
    }

    /// <summary>The caret and the selection's ends, kept by the editor as they move.</summary>
    public class NotesEditorSelection
    {
        public NotesParagraphPosition Caret { get; set; }

        public NotesParagraphPosition Start { get; set; }

        public NotesParagraphPosition End { get; set; }
    }

    public struct NotesParagraphPosition
    {
        public int Paragraph { get; set; }

        /// <summary>The block the position is in: the notes' blocks are their paragraphs (a table is one), as the table
        /// commands name them (NotesTable.SelectAllInTable: GetTable(Selection.Start.Block)).</summary>
        public int Block => Paragraph;
    }
}
