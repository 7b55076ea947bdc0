// Gap: ShareAccessInfo reads a share's access level as a number into this type; no file declares it and no caller
// names a member.
namespace WelreLio.Cloud
{
    public enum ShareAccessLevel
    {
    }
}
