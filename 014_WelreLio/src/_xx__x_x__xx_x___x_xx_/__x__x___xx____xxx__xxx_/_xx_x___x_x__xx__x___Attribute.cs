/*
 * A property-only attribute with two settable flags, IsUnique and IgnoreCase, both false unless
 * set.
 */
using System;
using System.Runtime.CompilerServices;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxx_x_x___x_xxxxx_x_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class _xx_x___x_x__xx__x___Attribute : Attribute
    {
        public bool IsUnique { get; set; } = false;
        public bool IgnoreCase { get; set; } = false;
    }

    
}
