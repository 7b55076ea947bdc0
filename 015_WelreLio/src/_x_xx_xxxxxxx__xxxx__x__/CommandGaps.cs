// Gap: the commands of _xxx_xxxx_xxxxx_x__x___/ carry [_xx_xx____xxx___xx_x_x__("Group.Name")] and are run with a
// _xx_____x_xx_xxx____x_xx that says where the call came from (tested as 0u != context.X); none was defined.
using System;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    [AttributeUsage(AttributeTargets.Class)]
    public class _xx_xx____xxx___xx_x_x__Attribute : Attribute
    {
        private string Name { get; set; }

        public _xx_xx____xxx___xx_x_x__Attribute(string name)
        {
            Name = name;
        }
    }

    public enum _x___x_x__xxx______x___x : uint
    {
        _x_x__x___x_x_____xx__x,
        ____xxx_x___xx_x______x_
    }

    public class _xx_____x_xx_xxx____x_xx
    {
        public _x___x_x__xxx______x___x __x_x_xxx____x_xx__xxxx { get; private set; }

        public _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x source)
        {
            __x_x_xxx____x_xx__xxxx = source;
        }
    }
}
