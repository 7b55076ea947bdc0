// Gap: WMCoreSettings reads the client's role into this type; no file declares it and no caller names a member.
namespace WelreLio.WelreLioCore.Systems.Connection
{
    public enum ClientRole
    {
    }
}
