/*
 * Attachment destination bound to a request, holding its id and kind; it reports false for
 * __xx____xx_____x__x_xx and accepts every name.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_.____xx_x_xxxxx__x__x__;

namespace WelreLio.__x__x_xx____x______x_x_.__xx__x__xxx_x__x_x_
{
	public sealed class RequestAttachmentDestination : IAttachmentDestination
	{
		/// <summary>
		/// Unique ID for request
		/// </summary>
		public Guid RequestId { get; private set; }

		public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ Kind { get; private set; }

		public bool __xx____xx_____x__x_xx => false;

		public RequestAttachmentDestination(Guid requestId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ kind)
		{
			RequestId = requestId;
			Kind = kind;
		}

		/// <summary>
		/// Ignores all arguments and returns true, so CheckDestination always succeeds for items
		/// bound here.
		/// </summary>
		public bool _x__x__xxxx____x____xxxx(_xxx_x_xx_xxxx_x_xxxxxx context, string name, bool flag)
		{
			return true;
		}
	}
}
