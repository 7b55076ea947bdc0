// Types that the Markup files name and no file declares.
namespace Ixlerio.Markup
{
    /// <summary>A marker inside a text run (TextRun.Markers).</summary>
    public class Marker
    {
    }
}

namespace Ixlerio.Elements
{
    /// <summary>An element that ElementRelation links.</summary>
    public class Element
    {
    }
}
