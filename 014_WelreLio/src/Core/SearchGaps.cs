namespace WelreLio.Core
{
    // Gap: the kinds that Core/SearchResult.cs branches on; declared nowhere.
    public enum SearchResultType
    {
        Entity,
        Id,
        Nested,
        Text,
    }
}

namespace WelreLio.Core
{
    // Gap: the text lookups Core/SearchResult.cs (ResourceText.Get) and Core/Export/BrainExporter.cs (ResourceText.Format)
    // call: the core's Localization.GetText.
    public static class ResourceText
    {
        public static string Get(string key, int index, bool useFallback) => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static string Format(string key, string[] args) => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, args);
    }
}
