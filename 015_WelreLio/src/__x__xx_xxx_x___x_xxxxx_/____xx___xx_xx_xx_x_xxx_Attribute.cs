/*
 * A class-level attribute that holds one string. The string is set once through the constructor,
 * and it can be read later but not changed from outside.
 */
using System;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{

    [AttributeUsage(AttributeTargets.Class)]
    public class ____xx___xx_xx_xx_x_xxx_Attribute : Attribute
    {
        public string _xxxx___x_xx_x___x_x_ { get; private set; }

        public ____xx___xx_xx_xx_x_xxx_Attribute(string _xx___xx__xx_x__x____x_)

        {

            this._xxxx___x_xx_x___x_x_ = _xx___xx__xx_x__x____x_;

        }

    };

}
