/*
 * Registers the "Attachment.OpenAttachment" command, which opens the selected attachments.
 * URL-typed attachments go to one opener with their link value and true, and other attachments go
 * to a second opener with a different property. Both the availability check and execution branch
 * on the inherited selection flag. When execution cannot handle the selection itself, it hands the
 * context to an instance resolved from the generic lookup.
 */
using WelreLio.___x____x__xx_x___x.____x__x___x_x__x_x__x_x_x;
using WelreLio.____x_x___x___x_xx___x;
using WelreLio.____x_x___x___x_xx___x._xx__xx_xxxxx__xx___x__x_;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._xx___xx______xxx___x__x__x_;
using WelreLio.____xx__x__x__x__x._x__x_x_x__x__x_xxx__x_x__x_;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio.____xx__x_x__x_xx__x_x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._x_x__xxx__x_xx__xxxxxx;
using WelreLio._x_x___x_xx_xx_xx______x._xxx_xxxxx_xxx___xx____;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Attachment.OpenAttachment")]
	public class OpenAttachmentCommand : _xxx___xx_x_xx_x__xx
	{

		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			// The command can only be enabled when the first flag is off or the second is on; any
			// other combination falls through to false.
			if (!_x__x___x___xxxxx_x_x__x || ____xxxx_xxx_xx__xx____x)
			{
				if (_xx_x__xxxx_xxx_x_x_x_)
				{
					// With the selection flag set, exactly one selected attachment is required, so
					// zero or several selections disable the command.
					return _xx_x_xxxx___xxxx__xx__x.Count == 1;
				}
				// Without the flag, the owner condition must hold and the lookup keyed by the
				// source's Id and second property must return a non-empty collection.
				return _xx__x_x__xxx__xxx_x_xxx.__x_xx_xxx__xx__x_xxx__x && _xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___._x____x_x_xxxxxx_x_x___(_xx__x_x__xxx__xxx_x_xxx._x__x_x_x_____x_x__xx.Id, _xx__x_x__xxx__xxx_x_xxx._x__x_x_x_____x_x__xx.__xxxxx____x__xx_xx_xxx).Count > 0;
			}
			return false;
		}

		protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
		{
			// Both the flag and a non-zero context value are needed to open directly; a zero value
			// sends execution to the resolved handler.
			if (_xx_x__xxxx_xxx_x_x_x_ && context._xx_xxx____xx_x_xx_____ != 0)
			{
				foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
				{
					if (attachment.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.Url)
					{
						_x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(attachment._x_xx_xxxxx__xxxx_xx_xx_, true);
					}
					else
					{
						_x__xxx_x_x__xxxx__xxx__.____xx_______x_xx_xx_x_(attachment.__x____xxx___xxxxx_xx__x);
					}
				}
				// Returning here keeps a direct open from also running the delegated action below.
				return;
			}
			_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<_x___x_x_____x_xxxxxx__>()._x____xx_xx__x__xxxxx(context);
		}
	}
}
