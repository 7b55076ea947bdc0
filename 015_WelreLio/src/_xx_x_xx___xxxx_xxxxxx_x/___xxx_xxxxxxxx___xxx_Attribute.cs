/*
 * Declares an attribute for classes only that carries a single string; the constructor sets it and
 * the property's private setter keeps it read-only from outside.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _x_x_x__x_xx__x_x_xx_xx__;
	using System;

	[AttributeUsage(AttributeTargets.Class)]
	public class ___xxx_xxxxxxxx___xxx_Attribute : Attribute
	{
		#region Properties

		public string _x_xx_____xx____xxxx { get; private set; }

		#endregion

		#region Constructors

		public ___xxx_xxxxxxxx___xxx_Attribute(string _xx_xxx_xx__xxx_xx_xxxxx) => _x_xx_____xx____xxxx = _xx_xxx_xx__xxx_xx_xxxxx;

		#endregion
	}
}
