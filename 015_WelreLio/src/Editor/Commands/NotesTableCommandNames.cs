// Join: NotesTableCommand, the base of the notes-table commands of Editor/Commands, Commands/Tables and Windows/Main, is
// the built notes-table command base (Ui/Windows/NotesTable/Menu/NotesTableCommandGaps.cs, written from the readable
// Desktop/Commands/NotesTableCommand.cs) under other namespaces.
global using NotesTableCommand = WelreLio.UI.Windows.NotesTable.Menus.NotesTableCommand;
