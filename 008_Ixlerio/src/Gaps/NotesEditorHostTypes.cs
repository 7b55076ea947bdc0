// Types that the notes editor's host interfaces (Ixlerio.Notes.IIxlerioNotesEditor,
// Ixlerio.NotesEditor.IIxlerioNotesEditor) name and no file declares; named there as property and
// parameter types only, so they hold no members.

namespace Ixlerio.Notes
{
    /// <summary>Where dragged thoughts would be dropped (IIxlerioNotesEditor.DropSelection).</summary>
    public class DropSelection
    {
    }

    /// <summary>A point on the screen (IIxlerioNotesEditor.GetThoughtAt).</summary>
    public class ScreenPoint
    {
    }
}

namespace Ixlerio.NotesEditor
{
    /// <summary>The double-click gesture that adds a thought (IIxlerioNotesEditor.AddThoughtGesture).</summary>
    public class DoubleClickGesture
    {
    }
}
