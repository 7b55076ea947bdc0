/*
 * Declares a class-only attribute that holds one string, and a class that wraps one
 * `_x_x__x_x_x__xxx__xxxxx` value; each gets its value through its constructor.
 */
using System;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio.__x_x__xxx_x_______xxx_;

// ReSharper disable CheckNamespace
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    /// <summary>
    /// The attribute can be applied only to classes, and its string cannot change after
    /// construction because the setter is private.
    /// </summary>
    [AttributeUsage( AttributeTargets.Class )]
    public class ___xxxx___xx_x_xx_x__xAttribute : Attribute
    {
        public string ___xx__xxxxxxx_xxx_x___x { get; private set; }

        public ___xxxx___xx_x_xx_x__xAttribute( string _xxx_x__x_x_xxx__x_x_xx )
        {
            ___xx__xxxxxxx_xxx_x___x = _xxx_x__x_x_xxx__x_x_xx;
        }
    }

    public class _x____x____xx_x_xx_x_x_
    {
        /// <summary>
        /// Publicly settable, so the wrapped value can be replaced after construction.
        /// </summary>
        public _x_x__x_x_x__xxx__xxxxx __x__x__xx___xx___xx___ { get; set; }

        public _x____x____xx_x_xx_x_x_( _x_x__x_x_x__xxx__xxxxx ____xx_x_x____xx_xxx___ )
        {
            __x__x__xx___xx___xx___ = ____xx_x_x____xx_xxx___;
        }
    }
}
