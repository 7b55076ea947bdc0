// Gap: LinksEventArgs carries the links of a bubble as a List<WelreLio.Data.BubbleLinkRecord>; no file declares that
// record, and the event arguments read none of its members.
namespace WelreLio.Data
{
    /// <summary>A link shown on a bubble.</summary>
    public class BubbleLinkRecord
    {
    }
}
