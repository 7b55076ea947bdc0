// Gap: TableInsertTarget, what the table-size picker (Dialogs/TableSizePicker.cs) hands the chosen size to: on a click on
// its grid it calls InsertTable(columns, rows) and closes; declared nowhere. The notes editors hold that very call
// (Desktop/IxlerioNotesEditor.2.cs, Desktop/NotesEditor.cs, NotesEditor/NotesEditorControl.2.cs, none built yet), so it
// is an interface they can implement; only the called member.
namespace WelreLio.Dialogs
{
    internal interface TableInsertTarget
    {
        void InsertTable(int columns, int rows);
    }
}
