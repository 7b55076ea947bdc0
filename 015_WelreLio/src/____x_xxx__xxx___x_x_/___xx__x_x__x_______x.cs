/*
 * Declares a nested four-value enum on the partial class that implements IAllowProProvider.
 */
#pragma warning disable 616

using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class ___xx__x_x__x_______x : IAllowProProvider
	{
		public enum ___x__x___x____xxxx_x_xx
		{
			__x_xx_____x_x_x_xxx_x_,
			__x___x___xxx_xx_xxx__,
			_xxx___x______x_x_x_xx_x,
			_x__xxx__x____x__x___x__
		}
	}
}
