/*
 * Says where an attachment comes from; Internal is zero, the default.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum AttachmentSource
    {
        Internal = 0,
        External = 1,
        Web = 2,
        Folder = 3
    }
}
