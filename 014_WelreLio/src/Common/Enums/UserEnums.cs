// Gap: WelreLio.Common.Enums types that Common/UserIdentity.cs and Common/HostedUserInfo.cs use and no file declares.
namespace WelreLio.Common.Enums
{
    public enum UserType
    {
        Member,
        Admin,
        Restricted,
        AdminRestricted,
    }

    // HostedUserInfo.IsKnownRole tells the named roles from any other value.
    public enum UserRole
    {
        Unknown,
        Viewer,
        Customer,
        ReadOnlyAdmin,
        Admin,
    }
}
