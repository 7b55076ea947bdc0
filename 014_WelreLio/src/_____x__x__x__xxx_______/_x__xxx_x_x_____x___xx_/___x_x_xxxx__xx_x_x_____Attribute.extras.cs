/*
 * Declares a sealed attribute that may only be placed on properties and carries two boolean flags,
 * both false unless set by name.
 */
namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ___x_x_xxxx__xx_x_x_____Attribute : Attribute
    {
        public bool _xx__x__xxx__xx__xxxxxxx { get; set; }
        public bool _xxxx__xx__x__x____xx_xx { get; set; }
    }
}
