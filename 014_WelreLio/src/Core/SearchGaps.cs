namespace WelreLio.Core
{
    // Gap: the kinds that Core/SearchResult.cs and Core/WrapperForSearchableBrainElement.cs branch on; declared nowhere.
    public enum SearchResultType
    {
        Entity,
        Id,
        Nested,
        Text,
    }

    public enum BrainElementDataType
    {
        Entity,
        Query,
        Tag,
        Redirect,
    }
}

namespace WelreLio.Core
{
    // Gap: the text lookups Core/SearchResult.cs (ResourceText.Get), Core/Export/BrainExporter.cs (ResourceText.Format)
    // and Core/WrapperForSearchableBrainElement.cs (TextProvider.GetText) call: the core's Localization.GetText.
    public static class ResourceText
    {
        public static string Get(string key, int index, bool useFallback) => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static string Format(string key, string[] args) => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, args);
    }

    public static class TextProvider
    {
        public static string GetText(string key, int index, bool useFallback) => ResourceText.Get(key, index, useFallback);
    }
}
