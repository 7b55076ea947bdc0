/*
 * Defines an attribute that applies only to properties and carries two settable boolean flags.
 */
namespace WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;

[AttributeUsage(AttributeTargets.Property)]
public sealed class _____xx_x_____x_x_x__xxxAttribute : Attribute
{
    public bool _x__xx_xxx_____xx_x_x___ { get; set; }

    public bool __xx___x__xxxxxxxxxxxx__ { get; set; }
}
