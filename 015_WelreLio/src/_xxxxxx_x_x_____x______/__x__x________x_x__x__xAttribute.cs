/*
 * Defines an attribute that may be placed only on classes and carries one string, set by its
 * constructor and read-only outside it.
 */
using System;

namespace WelreLio._xxxxxx_x_x_____x______
{
    [AttributeUsage(AttributeTargets.Class)]
    public class __x__x________x_x__x__xAttribute : Attribute
    {
        public string __x__xxxxxx___xx___xx_x_ { get; private set; }

        public __x__x________x_x__x__xAttribute(string value)
        {
            __x__xxxxxx___xx___xx_x_ = value;
        }
    }
}
