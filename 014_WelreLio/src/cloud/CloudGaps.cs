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

// Gap: the kinds a searchable entity of the cloud index keeps (SearchableEntityBase: its entity type and sub type, its
// index type, and the brain updater's task-by-sentences mode), imported from WelreLio.cloud.Types, where no file
// declares them; no built caller reads a member of them.
namespace WelreLio.cloud.Types
{
    public enum SearchableEntityType
    {
    }

    public enum SearchableEntitySubType
    {
    }

    public enum SearchIndexType
    {
    }

    public class BrainUpdater
    {
        public enum TaskBySentences
        {
        }
    }
}
