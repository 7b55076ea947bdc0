// Gap: the kinds a searchable entity of the cloud index keeps (SearchableEntityBase and SearchableEntity: its entity type
// and sub type, its index type, and the brain updater's task-by-sentences mode) and the entity it wraps, imported from
// WelreLio.cloud.Types, where no file declares them; the members SearchableEntity names.
namespace WelreLio.cloud.Types
{
    public enum SearchableEntityType
    {
        CalendarEvent,
        TaskBySentence,
    }

    public enum SearchableEntitySubType
    {
    }

    public enum SearchIndexType
    {
        NoIndex,
        NoParseDone,
        Guid,
        Multimedia,
        Extra,
        NoExtraOrGuidInfo,
        Text,
    }

    public class BrainUpdater
    {
        public enum TaskBySentences
        {
            DontMind,
        }
    }

    public interface ISearchableEntity
    {
        System.Guid Id { get; }

        SearchableEntityType SearchableEntityType { get; }

        string NameForSearch { get; }
    }
}

// Join: SearchableEntity's search text falls back to ErrorReporter.ReportError(key, 0, false) when no index type
// matches; declared nowhere, it is called in the form of the project's text lookup (Localization.GetText(key, index,
// useFallback), as 015's LocalizationNames joins its scrambled name) and hands on to it.
namespace WelreLio.cloud
{
    public static class ErrorReporter
    {
        public static string ReportError(string key, int index, bool useFallback) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);
    }
}
