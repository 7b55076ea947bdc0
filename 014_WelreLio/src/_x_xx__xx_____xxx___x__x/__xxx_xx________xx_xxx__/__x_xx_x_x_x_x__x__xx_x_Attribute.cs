/*
 * Declares a sealed attribute that applies only to properties and carries two independent boolean
 * flags, each false unless set.
 */
using System;

namespace WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;

[AttributeUsage(AttributeTargets.Property)]
public sealed class __x_xx_x_x_x_x__x__xx_x_Attribute : Attribute
{
    public bool ______x__xx____xx__x__x_
    {
        get; set;
    }
    
    public bool _xxx___xxx__xx_xx_xx
    {
        get; set;
    }
}
