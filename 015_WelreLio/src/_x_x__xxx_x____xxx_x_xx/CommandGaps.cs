// Gap: the commands of ___x_x__xx____xx___xx/ carry [_x_x__xxx_x_x_x____x_xxx("Group.Name")], which
// _xx__xx_x__x___xx__xxx (.2.cs) reads to register each command under its name, and they are run with a
// _x_xx_x___x____x___x___ that says where the call came from; none was defined.
using System;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public enum _x___x____x_xx_x__x_
    {
        __xxx_x_xx_xx__xx_x___xx,
        ____x_xx_x____x_______,
        ____xx_xxx_xxxx_xx_xxxx_
    }

    public class _x_xx_x___x____x___x___
    {
        public _x_xx_x___x____x___x___(_x___x____x_xx_x__x_ source)
        {
            Source = source;
        }

        private _x___x____x_xx_x__x_ Source { get; set; }
    }
}
