/*
 * Attribute, allowed only on classes, that carries one string; the constructor sets it, anyone can
 * read it, and only the class itself can reassign it.
 */
using System;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class _____xxx__x___x_xxx__xAttribute : Attribute
    {
        public string __xx__xxx____x_____x__x_ { get; private set; }

        public _____xxx__x___x_xxx__xAttribute(string __x_x__x__x____x____xx_)
        {
            this.__xx__xxx____x_____x__x_ = __x_x__x__x____x____xx_;
        }
    }
}
