// Gap: the access scope and the group permission that Miscs (WelreLio.Helpers) uses and no file declares;
// members as Miscs calls them.
namespace WelreLio.Helpers
{
    // Miscs.HasAccess: who may reach an item.
    public enum AccessScope
    {
        Everyone,
        Owner,
        OwnerGroup,
        OwnerSystem,
        System,
    }

    // Miscs.UserInGroupRight / OrderNr: only stored and handed on.
    public enum UserInGroupPermissions
    {
    }
}
