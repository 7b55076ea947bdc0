/*
 * Adds a typed URL as an external link. An input dialog centred on the mouse collects the text.
 * Its callback trims it, drops empty input, normalizes it through
 * AttachmentCommandBase.NormalizeUrl, and validates it again. Input that is still invalid is
 * logged and discarded. Valid input becomes an ExternalLink/External event for the captured or
 * current source, passed on only when a static flag allows it. Unlike the other link commands, it
 * is also enabled whenever the current source has no attachments.
 */
using System;
using Xwt;
using WelreLio;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Attachment.LinkToUrl")]
	public class LinkToUrlCommand : AttachmentCommandBase
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			// Enabled if both flags are set, or if the source has no attachments. For example,
			// with both flags false and zero attachments it is still enabled.
			return (_xx_xxxx_xxxxxxxx__xxx_.__x_x____xxxx_x_xx_xx___ && _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx) || !HasAttachments;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IAttachmentSource currentSource = _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___;
			_x_xxxxxx___x__xx_xxx__ inputDialog = new _x_xxxxxx___x__xx_xxx__(______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x, new Action<string>(delegate(string url)
			{
				url = url.Trim();
				// Blank input closes the dialog silently, without logging.
				if (url.Length == 0)
				{
					return;
				}
				url = AttachmentCommandBase.NormalizeUrl(url);
				// This is the same check NormalizeUrl uses for its second prefix. Failing it even
				// after normalization logs the URL and adds nothing.
				if (!WelreLio._xxxxxx__xx__xx_xxxxxx.__x__xxx_xxxxxx_x__xx__x._____x__xx_x_xx_x___xxx_(url, false))
				{
					AttachmentCommandBase.Log._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "ºWæØ\u0089"), new object[]
					{
						url
					}), 174);
				}
				else
				{
					// Falls back to the source current at confirmation time only when none was
					// captured when the dialog opened.
					WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IAttachmentSource attachmentSource = (currentSource == null) ? _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___ : currentSource;
					WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ @event = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xx_xxx__xxx_x_x_x__x(attachmentSource, _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.____xx___xx__x_x_xxxx_(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.ExternalLink, new string[] { url }), WelreLio._x______xxxx_x_x__x_xx_._x_xxx_x_xx_x____xx___xx.External, false, new string[] { url });
					if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx____xxxx__x_xx___x)
					{
						_xx_xxxx_xxxxxxxx__xxx_._xxx_____xxx_xx__x_x_xx.____xx__xx__xxxxxx______(@event);
					}
				}
			}), "", WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ËàøéÁÅÆï©¢¹û\u0099\u008D\u009E\u0094\u008AUubEpBITPP*)1)", "©jwü\u0014ö¨f<»[}"), 0, false), 1024);
			// Places the dialog so that the pointer is at its centre.
			Point mouseLocation = Desktop.MouseLocation;
			mouseLocation.X -= inputDialog.Width / 2.0;
			mouseLocation.Y -= inputDialog.Height / 2.0;
			inputDialog.Location = mouseLocation;
			inputDialog.Show();
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] arr = value.ToCharArray();
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = (char)(arr[i] ^ ((c + i * 7) % 255));
			}
			return new string(arr);
		}
	}
}
