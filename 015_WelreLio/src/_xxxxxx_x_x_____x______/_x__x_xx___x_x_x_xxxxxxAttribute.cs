/*
 * An attribute usable only on classes. It stores one string from its constructor, and the
 * subclasses here pass "LinkFocused" and "BrainVisible".
 */
using System;

namespace WelreLio._xxxxxx_x_x_____x______
{
    [AttributeUsage(AttributeTargets.Class)]
    public class _x__x_xx___x_x_x_xxxxxxAttribute : Attribute
    {
        public _x__x_xx___x_x_x_xxxxxxAttribute(string ________x____xxxx___xxx)
        {
            _x___________x__xxxxx__x = ________x____xxxx___xxx;
        }

        public string _x___________x__xxxxx__x { get; private set; }
    }
}
