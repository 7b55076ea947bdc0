/*
 * Registers "Attachment.PreviewAttachment", enabled only for exactly one selected attachment when
 * the selection flag is set. It is visible under the same pair of flag conditions that
 * OpenAttachmentCommand tests for enabling. Execution passes each selected attachment's property
 * to a method on the owner.
 */
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._xx___xx______xxx___x__x__x_;
using WelreLio.____xx__x__x__x__x._x__x_x_x__x__x_xxx__x_x__x_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._x_xxxxx_xxx___xx____;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Attachment.PreviewAttachment")]
	public class PreviewAttachmentCommand : _xxx___xx_x_xx_x__xx
	{

		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			return _xx_x__xxxx_xxx_x_x_x_ && _xx_x_xxxx___xxxx__xx__x.Count == 1;
		}

		public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
		{
			return !_x__x___x___xxxxx_x_x__x || ____xxxx_xxx_xx__xx____x;
		}

		protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
		{
			foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
			{
				_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx._xx__x__x__xxx_______xx_(attachment._x_x__x__x_xx___xx_x_xx_);
			}
		}
	}
}
