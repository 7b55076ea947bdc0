/*
 * Chooses whether forgotten items are left out or taken in; Exclude is zero, the default.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum ForgottenOption
    {
        Exclude = 0,
        Include = 1
    }
}
