/*
 * Defines an attribute allowed only on classes that keeps one string, given to its constructor and
 * readable through a property with a private setter.
 */
using System;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	[AttributeUsage(AttributeTargets.Class)]
    public class _xx_xxxx_x__x_x______xx_Attribute : Attribute
	{
		public string __x_xx___xxx_x_x____xxx_ { get; private set; }

		public _xx_xxxx_x__x_x______xx_Attribute(string _xx_x_x_xxxx__x__x_xx_x)
		{
			__x_xx___xxx_x_x____xxx_ = _xx_x_x_xxxx__x__x_xx_x;
		}
	}
}
