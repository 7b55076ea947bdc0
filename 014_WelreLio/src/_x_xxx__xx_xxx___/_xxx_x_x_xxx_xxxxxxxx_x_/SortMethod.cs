/*
 * Sets how items are ordered; Manual is zero, the default.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum SortMethod
    {
        Manual = 0,
        Name = 1,
        CreationDate = 2,
        ModificationDate = 3
    }
}
