// Gap: ItemLink carries the link's metadata under this name; no file declares it, and no caller reads a member of it.
namespace Ixlerio.Data
{
    public class LinkMetadata
    {
    }
}
