// Types that EmphasisTracker names and no file declares.
namespace Ixlerio.IxlerioMarkdown.Parsing.Methods
{
    /// <summary>The kind of an emphasis (EmphasisTracker counts open scopes per kind).</summary>
    public enum EmphasisEntryType
    {
    }

    /// <summary>An emphasis opener (IsApplyingEmphasis) or closer of one kind.</summary>
    public class InlineEmphasisEntry
    {
        public EmphasisEntryType Type;
        public bool IsApplyingEmphasis;
    }
}
