// Gap: the command, action and settings classes of chunk D's folders are marked with attributes that name them
// ([X("Group.Name")]); no file declared them. Where a folder's registry reads the name back from the attribute
// (Attribute.GetCustomAttribute(type, typeof(XAttribute)).Member), the attribute is declared with that member;
// where nothing reads it, the name is joined to the core's WelreLio.CommandAttribute.
global using _xx_x__xx_____x_xx_x_xxxAttribute = WelreLio.CommandAttribute;
global using __xxx_xx_x__x______x_Attribute = WelreLio.CommandAttribute;

using System;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    // read by _xx_x__xx__xxx_x_xxx_x.3.cs, which registers each command under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class ______x_x__xxx___xxx__x_Attribute : Attribute
    {
        public string _xx__xx_x___xx__x______ { get; private set; }

        public ______x_x__xxx___xxx__x_Attribute(string name)
        {
            _xx__xx_x___xx__x______ = name;
        }
    }
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    // read by ____xx____x_xx__x_xxx__.cs, which registers each provider under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class ______xx_x_xxxxx_x_x_x_Attribute : Attribute
    {
        public string ___x_xxx__xx_xxx_xx_x_x { get; private set; }

        public ______xx_x_xxxxx_x_x_x_Attribute(string name)
        {
            ___x_xxx__xx_xxx_xx_x_x = name;
        }
    }

    // read by ____xx____x_xx__x_xxx__.cs, which registers each provider under this name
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
    // read by WelreLio.Desktop_.cs, which registers each action under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class _xxxxx__xx_x_xx__x_____Attribute : Attribute
    {
        public string __xx_x_xx_xxx_xx_xx_xxxx { get; private set; }

        public _xxxxx__xx_x_xx__x_____Attribute(string name)
        {
            __xx_x_xx_xxx_xx_xx_xxxx = name;
        }
    }
}

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    // read by __xxx_x______xx_x__x____.2.cs, which registers each settings page under this name
    [AttributeUsage(AttributeTargets.Class)]
    public class ___x_x_x__x_xxx__xxxxxx_Attribute : Attribute
    {
        public string __xxxx__x__xx__x_x___xx_ { get; private set; }

        public ___x_x_x__x_xxx__xxxxxx_Attribute(string name)
        {
            __xxxx__x__xx__x_x___xx_ = name;
        }
    }
}
