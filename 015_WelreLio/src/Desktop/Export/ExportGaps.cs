// Gaps of the brain data export (Desktop/Export/IBrainDataExporter.cs), declared nowhere in the tree.
namespace WelreLio.Data
{
    /// <summary>The brain an exporter reads from (the first argument of IBrainDataExporter.Export).</summary>
    public sealed class BrainPath
    {
    }
}
