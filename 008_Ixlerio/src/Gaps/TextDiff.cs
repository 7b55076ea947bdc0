namespace Ixlerio.Text
{
    /// <summary>The name callers use for the marked diff; the work is done by the fullest copy, Ixlerio._x_x__xxx_x_xx_xx_x_x_x.TextDiff.MarkChanges.</summary>
    public static class TextDiff
    {
        public static string BuildMarkedDiff(string oldText, string newText, string insertStart, string insertEnd, string deleteStart, string deleteEnd)
        {
            return Ixlerio._x_x__xxx_x_xx_xx_x_x_x.TextDiff.MarkChanges(oldText, newText, insertStart, insertEnd, deleteStart, deleteEnd);
        }
    }
}
