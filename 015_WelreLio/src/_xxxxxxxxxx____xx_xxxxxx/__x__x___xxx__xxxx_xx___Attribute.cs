/*
 * Declares an attribute for classes that stores one string passed to its constructor, and a small
 * holder class whose single settable property is filled from its constructor argument.
 */
using System;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class __x__x___xxx__xxxx_xx___Attribute : Attribute
    {
        public string __x__xxx___xxxx_x__x____ { get; private set; }

        public __x__x___xxx__xxxx_xx___Attribute(string name)
        {
            __x__xxx___xxxx_x__x____ = name;
        }
    }

    public class ___xx__x__xxx_xx_xx___xx
    {
        public _xxx_xx__xx_x__x_xx__x _xx_xxx____xx_x_xx_____ { get; set; }

        public ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x value)
        {
            _xx_xxx____xx_x_xx_____ = value;
        }
    }
}
