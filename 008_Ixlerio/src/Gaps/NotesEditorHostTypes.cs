// Types that the notes editor's host interface (Ixlerio.Notes.IIxlerioNotesEditor) names and no file
// declares; named there as property and parameter types only, so they hold no members.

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
