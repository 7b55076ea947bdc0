// Gap: ItemLayout and PaneLayout keep a colour setting and an alignment, ZoneDescriptor a privacy level, by these
// names; no file declares them.
namespace WelreLio.Data
{
    public class ColorSetting
    {
    }

    // ZoneDescriptor.IsOwnedByCreator: the zone is owned by its creator when the owner is the creator.
    public static class ZoneRules
    {
        public static bool IsOwner(System.Guid ownerId, System.Guid userId) => ownerId == userId;
    }

    // ItemLayout starts with the Default alignment.
    public enum LayoutAlignment
    {
        Default,
    }
}

namespace WelreLio.Data.Definitions
{
    // ZoneDescriptor keeps a zone's privacy level by this name (read as a number from its JSON) and names these levels.
    public enum PrivacyLevel
    {
        Admin,
        UserExternal,
        Feature,
        Session,
    }
}
