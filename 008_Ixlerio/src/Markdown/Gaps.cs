// Declared nowhere: the markers DefinitionListConverter puts around a definition list's Markdown. Their values
// are hidden constants that stand nowhere, so they stay unset (as Donations' DonationSettings.UrlTail): the
// converter hands on the inner Markdown only, and its job is blocked.
namespace Ixlerio.Html
{
    public static class HtmlTags
    {
        public static class Definition
        {
            public static readonly string DEFINITION_PREFIX;
            public static readonly string DEFINITION_SUFFIX;
        }
    }
}
