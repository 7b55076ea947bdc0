// Gap: ShareAccessInfo (both parts) reads a share's access level as a number into this type; no file declares it.
// Members as the callers name them, numbered as the project's AccessRole (WelreLio.Core.Enums) numbers the same roles.
namespace WelreLio.Cloud.Models
{
    public enum ShareAccessLevel
    {
        Reader = 1,
        Writer = 2,
        Admin = 3,
        PublicReader = 4,
    }
}

// Gap: ShareAccessInfo.IsOwner asks whether the authorized person owns the share; declared nowhere. As the model's
// AccessHelper.IsOwnBrain (WelreLio.Model) compares a user with a brain, a share of one's own carries the owner's id.
namespace WelreLio.Cloud
{
    public static class ShareHelper
    {
        public static bool IsOwnShare(System.Guid ownerId, System.Guid shareId) => ownerId == shareId;
    }
}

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
