// Gap: the base of the notes table commands of WelreLio.Desktop.NotesCommands ([MenuCommand("NotesTable.SplitTable")] class
// SplitTableCommand : NotesCommand; NotesTable.MergeTables, NotesTable.ToggleTableToolbar, NotesTable.SelectAllInTable): the
// menu item they are asked about (IsVisible / IsEnabled(MenuItem)), the menu argument they run on (ItemMenuArg: the notes editor
// with its selection, SplitTable, MergeTables; the notes options' ShowTableToolbar), whether the notes have the keyboard
// (IsNotesFocused), where the caret is (CaretInfo.IsInTable) and the notes panel in front (NotesPanel.ActiveEditor:
// CanMergeTables, GetTable, Select; NotesPanel.IsEditable); declared nowhere. The table the editor gives (Ixlerio.Tables.Table:
// its rows, columns and cells with their text positions) is declared nowhere either. Their twins
// (Notes/Commands/TableStyleCommands.cs) run the same commands on the notes view in front: its editor splits and merges the
// tables, its settings hold ShowTableToolbar. The notes options are the notes settings the toggle commands flip
// (UserSettings.Notes). The notes panel in front hands in its editor, its edit state, its focus and its caret; run through the
// command manager, a notes command runs on the editor in front, and only while its menu item would be shown and enabled.
// [MenuCommand("..")] names the command the class stands for, as [Command("..")] does: it is the built command attribute
// (014 Commands/CommandAttributes.cs) under another name.
global using MenuCommandAttribute = WelreLio.CommandAttribute;
using System.Collections.Generic;
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.NotesCommands
{
    /// <summary>The menu item a notes command is asked about.</summary>
    public class MenuItem
    {
    }

    public abstract class NotesCommand : AppCommand
    {
        /// <summary>The keyboard is in the notes.</summary>
        protected static bool IsNotesFocused => WelreLio.Notes.NotesPanel.IsFocused;

        /// <summary>Where the caret of the notes in front is; null while no notes are in front.</summary>
        protected static NotesCaretInfo CaretInfo => WelreLio.Notes.NotesPanel.Caret;

        public virtual bool IsVisible(MenuItem item) => true;

        public virtual bool IsEnabled(MenuItem item) => true;

        public abstract void Execute(ItemMenuArg arg, bool singleOnly);

        public override bool IsVisible(CommandContext context) => WelreLio.Notes.NotesPanel.ActiveEditor != null && IsVisible(new MenuItem());

        public override bool CanExecute(CommandContext context) => IsVisible(context) && IsEnabled(new MenuItem());

        protected override void Execute(CommandContext context) =>
            Execute(new ItemMenuArg(WelreLio.Notes.NotesPanel.ActiveEditor, UserSettings.Notes), false);
    }

    /// <summary>What a notes command runs on: the notes editor in front and the notes options.</summary>
    public class ItemMenuArg
    {
        public ItemMenuArg(NotesTableEditor notesEditor, NotesSettings notesOptions)
        {
            NotesEditor = notesEditor;
            NotesOptions = notesOptions;
        }

        public NotesTableEditor NotesEditor { get; }

        public NotesSettings NotesOptions { get; }
    }

    /// <summary>The tables side of the notes editor as the table commands use it.</summary>
    public abstract class NotesTableEditor
    {
        public NotesEditorSelection Selection { get; } = new NotesEditorSelection();

        /// <summary>Splits the table at the position into two tables.</summary>
        public abstract void SplitTable(NotesParagraphPosition position);

        /// <summary>Merges the selected tables into one.</summary>
        public abstract void MergeTables();

        /// <summary>Whether the selection holds tables that can be merged: the selected tables, and the ids of all tables.</summary>
        public abstract bool CanMergeTables(out List<int> selectedTables, out List<int> tableIds);

        /// <summary>The table that is the block given.</summary>
        public abstract Ixlerio.Tables.Table GetTable(int block);

        /// <summary>Selects the text from start to end (scrolled into view when asked).</summary>
        public abstract void Select(Ixlerio.TextModel.TextPosition start, Ixlerio.TextModel.TextPosition end, bool scrollToSelection);
    }

    /// <summary>Where the caret of the notes is.</summary>
    public class NotesCaretInfo
    {
        public bool IsInTable { get; set; }
    }
}

namespace WelreLio.Notes
{
    /// <summary>The notes panel in front, as the notes table commands read it.</summary>
    public partial class NotesPanel
    {
        /// <summary>The editor of the notes panel in front; null while none is.</summary>
        public static WelreLio.Desktop.NotesCommands.NotesTableEditor ActiveEditor { get; set; }

        /// <summary>The notes in front can be edited.</summary>
        public static bool IsEditable { get; set; }

        /// <summary>The keyboard is in the notes panel in front.</summary>
        public static bool IsFocused { get; set; }

        /// <summary>Where the caret of the notes panel in front is; null while none is in front.</summary>
        public static WelreLio.Desktop.NotesCommands.NotesCaretInfo Caret { get; set; }
    }
}

namespace Ixlerio.Tables
{
    /// <summary>A table of the notes: its rows and columns, and the text of each cell.</summary>
    public abstract class Table
    {
        public abstract int RowCount { get; }

        public abstract int ColumnCount { get; }

        public abstract TableCell GetCell(int row, int column);
    }

    /// <summary>Where a cell's text starts and ends.</summary>
    public class TableCell
    {
        public Ixlerio.TextModel.TextPosition Start { get; set; }

        public Ixlerio.TextModel.TextPosition End { get; set; }
    }
}
