// Join: the notes editor's interface IIxlerioNotesEditor, which ~140 desktop files name without importing a namespace that
// holds it (they import Ixlerio, or one of its scrambled namespaces). Five interfaces of 010 carry the name, all built:
// Ixlerio.Notes (the notes area: ThoughtId, Organizer, HasFocus, CursorAtEdge, TextSelected ...; the fullest, 118 lines),
// Ixlerio.NotesEditor and Ixlerio.View (brain view settings read by the editor) and two scrambled ones. The unimported name
// is the notes area's, as the IxlerioNotesEditor classes read ThoughtId through it; files importing one of the others keep it.
global using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
