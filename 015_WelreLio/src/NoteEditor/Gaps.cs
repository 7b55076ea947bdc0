// Gap: NoteEditorItemsEventArgs carries the brain items at a point of the note editor as a List<BrainItem> of
// WelreLio.Items (and Organize/OrganizeEventArgs, which names it WelreLio.Model.BrainItem, pointed here); no file declares
// BrainItem, and the event arguments read none of its members.
namespace WelreLio.Items
{
    /// <summary>An item of the brain shown in the note editor.</summary>
    public class BrainItem
    {
    }
}
