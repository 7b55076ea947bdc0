namespace Ixlerio.Text
{
    /// <summary>The name callers use for the marked diff; the work is done by Ixlerio.Diffing.TextDiffer.</summary>
    public static class TextDiff
    {
        public static string BuildMarkedDiff(string oldText, string newText, string insertStart, string insertEnd, string deleteStart, string deleteEnd)
        {
            return Ixlerio.Diffing.TextDiffer.BuildMarkedDiff(oldText, newText, insertStart, insertEnd, deleteStart, deleteEnd);
        }
    }
}
