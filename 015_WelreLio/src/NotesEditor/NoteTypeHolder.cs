/*
 * Wraps a NoteType in a reference object whose value can be reassigned.
 */
namespace WelreLio.NotesEditor
{
    public class NoteTypeHolder
    {
        public NoteType NoteType { get; set; }

        public NoteTypeHolder(NoteType noteType)
        {
            NoteType = noteType;
        }
    }
}
