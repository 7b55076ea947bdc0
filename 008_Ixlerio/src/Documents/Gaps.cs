// Types that files name in Ixlerio.Documents and no file declares.
namespace Ixlerio.Documents
{
    /// <summary>A position in a document (IssueRecord.Start/End).</summary>
    public class DocumentPosition
    {
    }
}
