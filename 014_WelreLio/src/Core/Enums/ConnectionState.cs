/*
 * Connection states in implicit order 0 to 2; Disconnected is the zero default.
 */
namespace WelreLio.Core.Enums
{
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }
}
