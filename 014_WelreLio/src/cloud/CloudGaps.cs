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
