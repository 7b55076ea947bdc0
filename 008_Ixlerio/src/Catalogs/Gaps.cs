// Types that the Catalogs files name and no file declares.
namespace Ixlerio.Catalogs
{
    /// <summary>The catalog sets CatalogSearch loads, one by one.</summary>
    public enum CatalogKind
    {
        Set1,
        Set2,
        Set3,
        Set4,
        Set5
    }
}
