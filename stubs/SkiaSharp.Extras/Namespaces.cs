// Stand-in for SkiaSharp.Views (no registry serves it): namespaces that the core's files import and take nothing from.
// Each holds one internal type only so that the import resolves.
namespace SkiaSharp.Views.Desktop
{
    /// <summary>SkiaSharp.Views.Desktop: imported by desktop files of the core; none of its members is called there.</summary>
    internal static class NamespaceDoc
    {
    }
}
