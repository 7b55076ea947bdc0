/*
 * Declares an attribute usable only on classes; it carries one string, fixed by its constructor
 * and read-only to outside code.
 */
using System;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ___xx_x__x______x_xx_xxxAttribute : System.Attribute
	{
		public string _xxx_xx__x__xxx_x_x_x_x { get; private set; }

		public ___xx_x__x______x_xx_xxxAttribute(string _xxx_x__x_x_xxx__x_x_xx)
		{
			this._xxx_xx__x__xxx_x_x_x_x = _xxx_x__x_x_xxx__x_x_xx;
		}
	}
}
