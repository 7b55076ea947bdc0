// Join: NotesTableOperationBase, the base of the notes-table operations of this folder, is the built notes-table macro
// base (MacroBlocks/NotesTable/Gaps.cs) under another name: MacroBlocks/NotesTable/MoveCellDownMacro.cs, the copy of
// MoveCellDownOperation.cs, derives the same command from NotesTableMacro.
global using NotesTableOperationBase = WelreLio.MacroBlocks.NotesTable.NotesTableMacro;
