// Gap: the commands of this folder (___x__xxx___x_x___x__x_x/) carry [__xx_____xx____x__xx__xx("Group.Name")], which
// __xxx_x__xx_x_x__xx_xx__ (.3.cs) reads to register each command under its name, and they are run with a
// _xx___xxxx_xx_x___x____ that says where the call came from (key binding, menu, toolbar ...); none was defined.
using System;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
}

namespace WelreLio
{
    /// <summary>
    /// Where a command was started from; the first member (0) is the key binding, which the delete and table
    /// commands test for (context.X == 0).
    /// </summary>
    public enum _x_x__xx__x_____x__x____ : byte
    {
        _xxx______xxx_xxx_x_x__x,
        _____x_x__x___x_x___xx_x,
        ___x__xx_xxxxxxxx___xxx_,
        _____x_xxxx__x__x_x_____,
        __x___xx__xxx__xxxx__x_,
        __xxx_xxx___x_x_x_xx_x_x
    }

    public class _xx___xxxx_xx_x___x____
    {
        public _x_x__xx__x_____x__x____ _x_x__x_xx__x_x_xx_xx___ { get; private set; }

        public _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____ source)
        {
            _x_x__x_xx__x_x_xx_xx___ = source;
        }
    }
}
