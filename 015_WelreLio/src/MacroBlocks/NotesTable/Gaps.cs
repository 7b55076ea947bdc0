// Gap: the macro framework of the notes-table macros of this folder ([Macro("NotesTable.JustifyTableLeft")] class ... :
// NotesTableMacro, overriding Description / DisplayName / IsVisible / CanApply (MacroContext) and Execute(MacroInvocation,
// addStateInfo), reading State (the table header the macro was chosen from: IsColumn, SavedSelection) and CaretInTable),
// declared nowhere; nor is the notes editor they drive (invocation.Editor.View.Selection, AlignTable / AlignColumn /
// AlignRow (selection, Ixlerio.TextAlignment)). These files' scrambled copies in
// _x_x__xxx_x____xxx_x_xx/___x_x__xx____xx___xx have a base, context and invocation that stand nowhere
// either. The notes editor hands itself in as ActiveEditor (its table commands are 008's EditorSheet.ExecuteTableCommand,
// not built). MoveCellDownMacro.cs stays out: it reads 008's Ixlerio.Tables.TextTable, declared nowhere.
// The macro base is the notes command base under another name: the project writes these nine macros as
// [CommandId("NotesTable.JustifyColumnCenter")] class JustifyColumnCenterCommand : NotesCommand (Notes/Commands/TableStyleCommands.cs,
// DisplayName/Description/CanApply/Execute(MacroInvocation, addStateInfo) there Title/ContextMenuTitle/IsEnabled/Execute(NotesView,
// fromContextMenu)), beside SelectAllInTable, SplitTable, MergeTables and ToggleTableToolbar, whose built twins are AppCommands
// the command manager holds by their ids. So a macro is an AppCommand: run by its id, it runs on the notes editor in front, and
// only while it would be shown and can apply.
using System.Reflection;

namespace WelreLio.MacroBlocks.NotesTable
{
    public abstract class NotesTableMacro : WelreLio.Desktop.Commands.AppCommand
    {
        /// <summary>The notes editor the macros act on; null while no note is edited.</summary>
        public static INotesTableEditor ActiveEditor { get; set; }

        /// <summary>The table header whose menu the macro was chosen from; null when it was chosen elsewhere.</summary>
        public NotesTableHeaderState State { get; set; }

        /// <summary>The name the macro is marked with ([Macro("NotesTable.JustifyTableLeft")]).</summary>
        public override string DisplayName => GetType().GetCustomAttribute<CommandAttribute>()?.Name;

        public override string Description => DisplayName;

        /// <summary>The caret of the active notes editor stands in a table.</summary>
        protected static bool CaretInTable => ActiveEditor != null && ActiveEditor.IsCaretInTable;

        public virtual bool IsVisible(MacroContext context) => true;

        public virtual bool CanApply(MacroContext context) => ActiveEditor != null;

        public abstract void Execute(MacroInvocation invocation, bool addStateInfo);

        public override bool IsVisible(CommandContext context) => IsVisible(new MacroContext());

        public override bool CanExecute(CommandContext context) => IsVisible(context) && CanApply(new MacroContext());

        protected override void Execute(CommandContext context) => Execute(new MacroInvocation { Editor = ActiveEditor }, State != null);
    }

    /// <summary>The table header a macro was chosen from: a column's or a row's, with the selection it stood on.</summary>
    public class NotesTableHeaderState
    {
        public bool IsColumn { get; set; }

        public Ixlerio.Editing.TextSelection SavedSelection { get; set; }
    }

    /// <summary>Where the macro is offered; the macros read nothing of it.</summary>
    public class MacroContext
    {
    }

    public class MacroInvocation
    {
        public INotesTableEditor Editor { get; set; }
    }

    public interface INotesTableEditor
    {
        INotesTableEditorView View { get; }

        bool IsCaretInTable { get; }

        void AlignTable(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment);

        void AlignColumn(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment);

        void AlignRow(Ixlerio.Editing.TextSelection selection, Ixlerio.TextAlignment alignment);
    }

    public interface INotesTableEditorView
    {
        Ixlerio.Editing.TextSelection Selection { get; }
    }
}
