// Gap: NoteTypeHolder wraps a NoteType of WelreLio.NotesEditor so that all its holders see one value; no file of that
// namespace declares NoteType, and the holder names none of its values.

namespace WelreLio.NotesEditor
{
    /// <summary>The kind of a note.</summary>
    public enum NoteType
    {
    }
}
