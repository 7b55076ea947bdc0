// Gap: ItemsDropEventArgs carries the items dropped or placed at a point as a List<ModelItem> of WelreLio.Model; no file
// declares ModelItem, and the event arguments read none of its members.
namespace WelreLio.Model
{
    /// <summary>An item of the model that is dropped or placed.</summary>
    public class ModelItem
    {
    }
}
