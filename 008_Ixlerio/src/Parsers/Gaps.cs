// Declared nowhere: the highlight markers ___Helper.cs's WrappedContentConverter puts around highlighted
// text. Their values are hidden constants that stand nowhere, so they stay unset (as DonationSettings.UrlTail):
// that converter hands on the inner Markdown only, and its job is blocked.
namespace Ixlerio.Common
{
    public static class MarkdownTokens
    {
        public static class Highlight
        {
            public static readonly string Start;
            public static readonly string End;
        }
    }
}
