// Gap: the search model names that SearchResult and SearchHitRecord take from WelreLio.Search.Model and that no
// file declares (SearchModelGaps.cs holds those of BuiltInAttributes and IndexEntryException): the kind of a result,
// the field a hit matched, and the source kind of an attachment hit. Only the members the callers name.
namespace WelreLio.Search.Model
{
    public enum SearchResultKind
    {
        Entity,
        Text,
        Link,
        Attachment,
        NamedAttachment,
        Reminder,
        CalendarEvent,
    }

    public enum MatchField
    {
    }

    // The attachment record of an attachment hit (SearchResult and SearchHitRecord name it; its members are those the
    // listed-out copy Search/AttachmentInfo.cs read).
    public class Attachment
    {
        public WelreLio.Core.Model.AttachmentType Type { get; set; }

        public Guid Id { get; set; }

        public Guid SourceId { get; set; }

        public string Name { get; set; }

        public string Location { get; set; }

        public SourceKind SourceType { get; set; }

        public enum SourceKind
        {
            Local,
        }
    }
}

namespace WelreLio.Search
{
    // The text lookup SearchResult calls as TextResources.Get(key, 0, false) is the core's Localization.GetText.
    internal static class TextResources
    {
        public static string Get(string key, int index, bool useFallback) => Localization.GetText(key, index, useFallback);
    }
}
