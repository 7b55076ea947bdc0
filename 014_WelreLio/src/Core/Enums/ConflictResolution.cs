/*
 * Three conflict choices with implicit values 0 to 2, KeepLocal being the default.
 */
namespace WelreLio.Core.Enums
{
    public enum ConflictResolution
    {
        KeepLocal,
        KeepRemote,
        Merge
    }
}
