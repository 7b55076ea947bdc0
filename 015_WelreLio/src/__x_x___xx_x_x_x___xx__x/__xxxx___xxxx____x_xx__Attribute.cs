/*
 * An attribute allowed only on classes that carries one string, fixed at construction and not
 * settable from outside.
 */
using System;
using WelreLio._x__xx_____x____xx_xx_x_;
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    [AttributeUsage(AttributeTargets.Class)]
    public class __xxxx___xxxx____x_xx__Attribute : Attribute
    {
        public string _x_xx___xxx_________x { get; private set; }

        public __xxxx___xxxx____x_xx__Attribute(string value)
        {
            _x_xx___xxx_________x = value;
        }
    }
}
