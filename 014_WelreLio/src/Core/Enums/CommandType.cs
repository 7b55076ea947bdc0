/*
 * Command kinds valued 1 to 10 in hex; the values are sequential, not bits, so OR-ing two gives
 * another member.
 */
namespace WelreLio.Core.Enums
{
    public enum CommandType
    {
        Create = 0x1,
        Read = 0x2,
        Update = 0x3,
        Delete = 0x4,
        Move = 0x5,
        Copy = 0x6,
        Rename = 0x7,
        Link = 0x8,
        Unlink = 0x9,
        Refresh = 0xA
    }
}
