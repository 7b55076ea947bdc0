// Gap: NoteTypeHolder wraps a NoteType of WelreLio.NotesEditor so that all its holders see one value; no file of that
// namespace declares NoteType, and the holder names none of its values. Its scrambled copy
// (_xxxxxx_x_x_____x______/____x__x_xx_x____xxx___x.cs, 86% of tokens aligned) names it _xxxxxx_____xx__xxx__.
global using _xxxxxx_____xx__xxx__ = WelreLio.NotesEditor.NoteType;

namespace WelreLio.NotesEditor
{
    /// <summary>The kind of a note.</summary>
    public enum NoteType
    {
    }
}
