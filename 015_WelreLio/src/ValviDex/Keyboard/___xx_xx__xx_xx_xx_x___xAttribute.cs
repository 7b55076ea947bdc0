/*
 * Attribute for classes only, holding a name given to its constructor that can be read anywhere
 * but set only there.
 */
using System;
using Xwt;

namespace WelreLio.ValviDex.Keyboard
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ___xx_xx__xx_xx_xx_x___xAttribute : Attribute
	{
		public string ___xx_x___x_xxx_x_x___x_ { get; private set; }

		public ___xx_xx__xx_xx_xx_x___xAttribute(string name)
		{
			this.___xx_x___x_xxx_x_x___x_ = name;
		}
	}
}
