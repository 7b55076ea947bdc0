/*
 * Declares an attribute for properties, carrying two boolean flags that default to false.
 */
using System;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class _xx_x_xx_xxx__x___xxxxxAttribute : Attribute
    {
        public bool __x_xxx_x__xxx___xx___xx { get; set; }
        public bool ___x_xxx__xx_x__x____x_x { get; set; }
    }
}
