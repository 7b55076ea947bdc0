/*
 * A class holding only two nested three-member enums, with no fields or methods.
 */
namespace WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x;

public class __x____xxx____x_x__xx__
{
    /// <summary>
    /// Members take default int values 0, 1 and 2 in declared order, so reordering changes them.
    /// </summary>
    public enum __xxx__xxxxx__xxxxxx__xx
    {
        _xxx_x___xx_x__xx_xx__x,
        _xxxx_xxx_xxx_xxx_,
        __x_xxx_x_x_x_xxxx_x_xx_
    }

    public enum __xxx_x_xxx_x_xxxxxx____
    {
        _xxxxxx_xx_xx___xxx_x,
        _xxx__x_xx_____x_x_x___x,
        _xx__x___xxxxxx_x_x__xx
    }
}
