/*
 * Adds an attachment through the attachment view. The command is registered under
 * "Attachment.AddAttachment" and is enabled whenever the base class's static flag is set. When
 * run, it reads the view from a static property chain and calls one of the view's methods with two
 * of the view's own property values.
 */
using WelreLio;
using WelreLio.___x_____xx_x_x_xx__x_.____xxx___xx_xx__x___;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Attachment.AddAttachment")]
	public class AddAttachmentCommand : _xx_xxxx_xxxxxxxx__xxx_
	{
		/// <summary>
		/// Enabled by the same static flag that AttachmentCommandBase uses as its default, with no
		/// extra conditions.
		/// </summary>
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return _xx_xxxx_xxxxxxxx__xxx_.__x_x____xxxx_x_xx_xx___;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			__xxx____xx__xx__x_x_x__ attachmentView = _xx_xxxx_xxxxxxxx__xxx_.____x_xx_x_x__xxxxx_x_x.____xx_xx_xxx__xxx___xx_;
			// Both arguments are read from the same view instance, so they reflect its state at
			// the moment the command runs.
			attachmentView._x_x_x____x_x__xx_x(attachmentView._xx_xxxx_xxx_xx_xx___x, attachmentView.___x_xxxx__xxx_x_x_);
		}
	}
}
