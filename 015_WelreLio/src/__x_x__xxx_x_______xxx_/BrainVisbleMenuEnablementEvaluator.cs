using WelreLio;
using WelreLio.___Framework___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	[___xx_x__x______x_xx_xxx("BrainVisible")]
	public class BrainVisbleMenuEnablementEvaluator : _x_x___x_x______x___
	{
		public override bool _xx___x__xx__x___x
		{
			get
			{
				return true;
			}
		}

		public override bool ___x_x___xxxxxxx_x__x__x(___x__xx_x____x___x_xxx_ ___x___x_xxx_xxx_x___xx_)
		{
			return ___x___x_xxx_xxx_x___xx_ != null && ___x___x_xxx_xxx_x___xx_.__x__x_xx____xxx__x_x_xx != null;
		}
	}
}
