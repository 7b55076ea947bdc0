// The rest of the partial class DiffMerger, declared nowhere: the four line markers RenderInlineDiff and
// RenderSideBySide put around changed and unchanged lines. Their values are hidden constants (its twin
// __xxxx____x_xx__x___x__ writes them as encoded literals), so they stay unset: the diff text is built with
// no line markers, and that job is blocked on them.
namespace Ixlerio.Formatting
{
    public partial class DiffMerger
    {
        private static readonly string ChangeLine;
        private static readonly string ClearChangeLine;
        private static readonly string NormalLine;
        private static readonly string CloseLine;
    }
}
