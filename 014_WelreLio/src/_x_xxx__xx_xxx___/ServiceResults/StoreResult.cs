/*
 * Outcome codes. None is the zero value, so an unset field holds it.
 */
namespace WelreLio._x_xxx__xx_xxx___.ServiceResults
{
    public enum StoreResult
    {
        None = 0,
        Success = 1,
        Failed = 2
    }
}
