/*
 * Command keyed Attachment.Decrypt: when the inherited flag tested in both overrides is set, it
 * passes the Guid of every item in the inherited list to one static call, but it is enabled only
 * when that list holds exactly one item.
 */
using WelreLio;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.Decrypt")]
	public class DecryptAttachmentCommand : __xxx_x___xx_xxx__x_xxxx
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return __x___x__x_xx_xxx_xxxx_;
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return __x___x__x_xx_xxx_xxxx_ && !__x_____x_xx___x______xx && _x_xx__xxxxx__xxxxx___xx.Count == 1;
		}

		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			foreach (__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item in _x_xx__xxxxx__xxxxx___xx)
			{
				_xx__x____xx____xxxxxx._xxx__x__xxx_x_xxx_xx__x._x_xxx__x_xx_xx____xxx__(item.__x__xxx_xxxxxxx_x__xx_x);
			}
		}
	}
}
