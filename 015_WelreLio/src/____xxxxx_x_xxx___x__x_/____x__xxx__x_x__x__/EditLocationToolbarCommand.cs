/*
 * Toolbar variant of EditLocationCommand: its first test always returns true, its second repeats
 * the base class's first test (one item of enum value 3), and two inherited boolean properties
 * return false.
 */
using WelreLio;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.EditLocationToolbar")]
	public class EditLocationToolbarCommand : EditLocationCommand
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return true;
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return __xxxxxxxx_x_x_xx___x && _x_xx__xxxxx__xxxxx___xx.Count == 1 && _x_xx__xxxxx__xxxxx___xx[0]._xx____xxx_xx_xx_xxx_xx == (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x)3;
		}

		public override bool _____xxxx____xxx_______x
		{
			get
			{
				return false;
			}
		}

		public override bool ___xxx_xx_xx__x_x___x
		{
			get
			{
				return false;
			}
		}
	}
}
