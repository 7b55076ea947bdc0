/*
 * Defines an attribute allowed only on classes, carrying one string that the constructor sets and
 * that outside code can read but not set.
 */
using System;

namespace WelreLio._x_x_x_________xx_____x;
[AttributeUsage(AttributeTargets.Class)]
public class __xx__x_xx__xx_xxxx_xxx_Attribute : Attribute
{
    public string _x____xx_x_xx__x_xx_x_ { get; private set; }

    public __xx__x_xx__xx_xxxx_xxx_Attribute(string value)
    {
        _x____xx_x_xx__x_xx_x_ = value;
    }
}
