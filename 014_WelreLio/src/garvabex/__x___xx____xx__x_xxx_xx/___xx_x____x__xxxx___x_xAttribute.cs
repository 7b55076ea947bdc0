/*
 * Declares a sealed attribute that can go only on properties and carries two boolean flags.
 */
using System;

namespace WelreLio.garvabex.__x___xx____xx__x_xxx_xx
{
    /// <summary>
    /// AllowMultiple defaults to false, so each property takes this attribute at most once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ___xx_x____x__xxxx___x_xAttribute : Attribute
    {
        public bool _x___x_x_xxxxxxx__x_____ { get; set; }

        public bool ___xx_xxx_x___x__x_xxxx { get; set; }
    }
}
