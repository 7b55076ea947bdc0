// Join: the notes editor's interface IIxlerioNotesEditor, which ~140 desktop files name without importing its namespace
// (they import Ixlerio, or one of its scrambled namespaces), stands once in the tree: Ixlerio.Notes.IIxlerioNotesEditor
// (010_WelreLio/src/Ixlerio/Notes/IIxlerioNotesEditor.cs, built).
global using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
