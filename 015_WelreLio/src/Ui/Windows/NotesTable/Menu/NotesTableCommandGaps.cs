// Gap: the base of the notes-table commands of WelreLio.UI.Windows.NotesTable.Menus ([ExportIxlerioCommand("NotesTable.MoveRowDown")]
// class MoveRowDownCommand : NotesTableCommand: IsEnabled / IsVisible / Title / Tooltip, Execute(CommandTarget, fromContextMenu),
// the table cell whose header menu it was chosen from (ContextCell: its Position, IsColumn), IsInTable), the notes editor in
// front they read (NoteEditors.Active: its Document.IsTableLine(line), its Selection, MoveRowDown(position)) and the target
// they act on (target.Editor; InsertColumn(position) for NotesTable.InsertColumn); declared nowhere, nor is the namespace WelreLio.Common.Services.PageFactory they import.
// Written from the readable base of the same commands (Desktop/Commands/NotesTableCommand.cs, NotesTable.cs, not built): a
// table command is shown while the caret's line is a table line or touches one, is enabled while the caret's line is a
// table line, and runs on the editor in front, from the context menu when it was chosen from a cell's header. The notes
// editor hands itself in as NoteEditors.Active and the header menu its cell as ContextCell (no notes editor of the tree
// implements the contract yet: the 008 editor sheet that moves table rows is not built).
// NotesTable.MoveRowUp of the readable generation (Desktop/Commands/MoveRowUpCommand.cs) runs on it too: the first-table-line
// test of the readable base (IsFirstTableLine) and the editor's MoveRowUp.
using System;
using Ixlerio.Editing;
using WelreLio.Desktop.Commands;

namespace WelreLio.Common.Services.PageFactory
{
}

namespace WelreLio.UI.Windows.NotesTable.Menus
{
    public abstract class NotesTableCommand : AppCommand
    {
        /// <summary>The table cell whose row or column header menu the command was chosen from; null when it was chosen elsewhere.</summary>
        public static NotesTableCell ContextCell { get; set; }

        /// <summary>The caret of the notes editor in front stands on a table line.</summary>
        protected static bool IsInTable => NoteEditors.Active != null
            && NoteEditors.Active.Document.IsTableLine(NoteEditors.Active.Selection.Start.Line);

        /// <summary>The line is a table's first line (NotesTable.MoveRowUp, Desktop/Commands/MoveRowUpCommand.cs; from the readable base).</summary>
        protected static bool IsFirstTableLine(int line) => NoteEditors.Active.Document.IsTableLine(line)
            && !NoteEditors.Active.Document.IsTableLine(line - 1);

        public abstract void Execute(CommandTarget target, bool fromContextMenu);

        public override bool IsVisible(CommandContext context)
        {
            if (NoteEditors.Active == null)
                return false;
            int line = NoteEditors.Active.Selection.Start.Line;
            INotesTableDocument document = NoteEditors.Active.Document;
            return document.IsTableLine(line) || document.IsTableLine(line + 1) || document.IsTableLine(line - 1);
        }

        public override bool IsEnabled(CommandContext context) => IsInTable;

        protected override void Execute(CommandContext context) => Execute(new CommandTarget(NoteEditors.Active), ContextCell != null);
    }

    /// <summary>The notes editor a table command acts on.</summary>
    public class CommandTarget
    {
        public CommandTarget(INotesTableEditor editor)
        {
            Editor = editor;
        }

        public INotesTableEditor Editor { get; }
    }

    /// <summary>A table cell as its header menu gives it: where it stands and whether the menu is its column's.</summary>
    public class NotesTableCell
    {
        public TextPosition Position { get; set; }

        public bool IsColumn { get; set; }
    }

    /// <summary>The notes editors: the one in front, null while no note is edited.</summary>
    public static class NoteEditors
    {
        public static INotesTableEditor Active { get; set; }
    }

    /// <summary>The notes editor as the table commands use it.</summary>
    public interface INotesTableEditor
    {
        INotesTableDocument Document { get; }

        TextSelection Selection { get; }

        /// <summary>Moves the table row at the position one row down.</summary>
        void MoveRowDown(TextPosition position);

        /// <summary>Moves the table row at the position one row up (NotesTable.MoveRowUp, Desktop/Commands/MoveRowUpCommand.cs).</summary>
        void MoveRowUp(TextPosition position);

        /// <summary>Inserts a table column at the position (NotesTable.InsertColumn, Desktop/Commands/InsertColumnCommand.cs).</summary>
        void InsertColumn(TextPosition position);
    }

    public interface INotesTableDocument
    {
        bool IsTableLine(int line);
    }
}
