// Gap: AccountInfo names the provider type of an account; no file declares it and no caller names a member.
namespace WelreLio.Data.Accounts
{
    public enum ExternalProvider
    {
    }
}
