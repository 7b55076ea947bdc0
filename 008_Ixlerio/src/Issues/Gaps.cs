// Types that the Issues files name and no file declares.
namespace Ixlerio.Issues
{
    /// <summary>A marker inside an issue span (IssueSpan.Markers).</summary>
    public class IssueMarker
    {
    }
}
