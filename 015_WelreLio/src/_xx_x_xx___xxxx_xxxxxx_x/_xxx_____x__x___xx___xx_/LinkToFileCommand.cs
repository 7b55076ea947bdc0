/*
 * Links one or more existing files as external attachments. A multi-select file dialog is run. If
 * it is confirmed, the attachment service builds an event using the ExternalLink kind and External
 * for all chosen paths, and the event is passed on only when a static flag allows it. The command
 * is enabled only when two static flags are both true.
 */
using Xwt;
using WelreLio;
using WelreLio.___x_____xx_x_x_xx__x_.___xx__x___x___xx_x_x_xxx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.__xx__x___xx____xx_xx____.______xxxx_x______xxx;
using WelreLio.__xx_xx__xxxxx_x_x_xx_.___xx__x___x___xx_x_x_xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Attachment.LinkToFile")]
	public class LinkToFileCommand : AttachmentCommandBase
	{
		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
		{
			return _xx_xxxx_xxxxxxxx__xxx_.__x_x____xxxx_x_xx_xx___ && _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx;
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
		{
			// The result of GetText here is used as the dialog's title.
			OpenFileDialog openFileDialog = new OpenFileDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "?á\u0093#Å#^º¦q"), 0, false));
			openFileDialog.Multiselect = true;
			// Read once before the dialog runs and used as read; there is no null fallback as in
			// the input-dialog commands.
			WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.IAttachmentSource attachmentSource = _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___;
			// Run returns false when the dialog is cancelled, and then no event is built.
			if (openFileDialog.Run())
			{
				// FileNames is passed both to build the item list and as the last argument, so
				// every selected file goes into one event.
				WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx._x_xx______x_xx_xx_x_x__ @event = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xx_xxx__xxx_x_x_x__x(attachmentSource, _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.____xx___xx__x_x_xxxx_(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.ExternalLink, openFileDialog.FileNames), WelreLio._x______xxxx_x_x__x_xx_._x_xxx_x_xx_x____xx___xx.External, false, openFileDialog.FileNames);
				if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx____xxxx__x_xx___x)
				{
					_xx_xxxx_xxxxxxxx__xxx_._xxx_____xxx_xx__x_x_xx.____xx__xx__xxxxxx______(@event);
				}
			}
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
