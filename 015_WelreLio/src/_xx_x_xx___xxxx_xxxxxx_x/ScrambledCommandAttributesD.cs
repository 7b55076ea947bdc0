// Gap: the command, action and settings classes of the scrambled folders are marked with attributes that name them
// ([X("Group.Name")]); no file declared them. Where a folder's registry reads the name back from the attribute
// (Attribute.GetCustomAttribute(type, typeof(XAttribute)).Member), the attribute is declared with that member;
// where nothing reads it, the name is joined to the core's WelreLio.CommandAttribute.

using System;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    // read by AppController.cs, which registers each provider under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class ______xx_x_xxxxx_x_x_x_Attribute : Attribute
    {
        public string ___x_xxx__xx_xxx_xx_x_x { get; private set; }

        public ______xx_x_xxxxx_x_x_x_Attribute(string name)
        {
            ___x_xxx__xx_xxx_xx_x_x = name;
        }
    }

    // read by AppController.cs, which registers each provider under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class _x__x_____xxx_x__x__xx_Attribute : Attribute
    {
        public string __xx__x_____xxxxx__x__x_ { get; private set; }

        public _x__x_____xxx_x__x__xx_Attribute(string name)
        {
            __xx__x_____xxxxx__x__x_ = name;
        }
    }
}

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
}

namespace WelreLio.___x__xx_xx____x___x_xx_
{
}
