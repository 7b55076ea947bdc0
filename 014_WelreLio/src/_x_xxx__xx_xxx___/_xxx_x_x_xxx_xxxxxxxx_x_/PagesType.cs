/*
 * Names the pages a view can show; None is zero, the default.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum PagesType
    {
        None = 0,
        Notes = 1,
        Attachments = 2,
        Details = 3,
        Calendar = 4,
        Activity = 5
    }
}
