/*
 * A command that keeps the base class's visibility rule and reports false for two of its boolean
 * properties.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Attachment.OpenAttachmentToolbar")]
	public class OpenAttachmentToolbar : __x__x__xxxx_xx__xx_x___
	{
		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
			return base._xx_x_xxxx__x__x___x_xxx(context);
		}

		public override bool _x_xx__xxxxxxxxx_x_x__x
		{
			get
			{
				return false;
			}
		}

		public override bool _x_xx___xxx__xx_x__xxxx_
		{
			get
			{
				return false;
			}
		}
	}
}
