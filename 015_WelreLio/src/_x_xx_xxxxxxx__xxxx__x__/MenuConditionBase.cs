// Moved here from __x___xxxxxxxxx___xxx_xx.2.cs (first-commit code, unchanged): the menu conditions' attribute and base of
// this folder, which the conditions of ICursorInTable.cs derive from, while the rest of that file is not built yet.
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    [AttributeUsage(AttributeTargets.Class)]
    public class _x_x_xxxx_x__xxxx_xxAttribute : Attribute
    {
        public string _xx_x__xxxx____x__x__x__ { get; private set; }

        public _x_x_xxxx_x__xxxx_xxAttribute(string name)
        {
            _xx_x__xxxx____x__x__x__ = name;
        }
    }
    public abstract class ___x_x_x_xx__________
    {
        public abstract bool _x__x_x__x__x_x_xx_xxxx_ { get; }
        public abstract bool _x____________x_xxx_____(
            _xxxx__x__x___xx_xxx____ window);
    }
}
