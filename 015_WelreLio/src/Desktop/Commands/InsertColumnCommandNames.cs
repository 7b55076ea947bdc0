// Join: the namespace WelreLio.Ui.Editor that NotesTable.InsertColumn (InsertColumnCommand.cs) imports for the readable
// generation's notes editor context; that generation's base (Desktop/Commands/NotesTableCommand.cs) stands on an editor
// declared nowhere, so the command runs on the built notes-table command base (NotesTableCommandNames.cs) and its target.
namespace WelreLio.Ui.Editor
{
}
