/*
 * Holds six process-wide instances of one generic type, each closed over a different nested type
 * of the same outer class and created by the static field initializers.
 */
namespace WelreLio.__xx____x____xxxx_____xx;
using System; using System.Linq; using WelreLio.__x__x_xx_xx_xx___x__x_;
public static class SharedStores
{
    /// <summary>
    /// These fields are public, static and not readonly, so any caller can replace an instance, and
    /// every later reader sees the replacement.
    /// </summary>
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_._xxxxx_____xx__x> FirstStore = new();
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_._x___x_xxx_xxxx____xxx__> SecondStore = new();
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_._x__x_xx____xx__x__x_> ThirdStore = new();
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_._xx_____x_xxxx_xx_xx__x> FourthStore = new();
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_.__x_x__xxx_x_x_x_x_x__> FifthStore = new();
    public static __x_xx_x_x_xx__xx_x_x__<__xx_xxx_xx_xx_x__x__xx_._____x___x_xx_xx_xx_xx__> SixthStore = new();
}
