/*
 * Registers the "Attachment.OpenWaybackAttachment" command. It is visible when any selected
 * attachment is URL-typed and enabled for exactly one selection. Execution joins a fixed prefix to
 * each selected attachment's link and passes the result, with true, to the same opener
 * OpenAttachmentCommand uses for URLs. The prefix is decoded once, when the type is first
 * initialized.
 */
using WelreLio.___x____x__xx_x___x.____x__x___x_x__x_x__x_x_x;
using WelreLio.____x_x___x___x_xx___x;
using WelreLio.____x_x___x___x_xx___x._xx__xx_xxxxx__xx___x__x_;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._x_xxxxx_xxx___xx____;





namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
	[__x__x___xxx__xxxx_xx___("Attachment.OpenWaybackAttachment")]
	public class OpenWaybackAttachmentCommand : _xxx___xx_x_xx_x__xx
	{

		public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
		{
			// Stops at the first URL-typed attachment, so an empty selection yields false.
			foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
			{
				if (attachment.___xx_x__xxxx__x_x_____x == __xxxx_x__x_xxx_x_____x_.Url)
				{
					return true;
				}
			}
			return false;
		}

		public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
		{
			return _xx_x__xxxx_xxx_x_x_x_ && _xx_x_xxxx___xxxx__xx__x.Count == 1;
		}

		protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
		{
			foreach (___xxxx____xx__x____x_x_ attachment in _xx_x_xxxx___xxxx__xx__x)
			{
				// Every selected attachment is prefixed here, whatever its type; the one-item
				// enable rule keeps this to a single call.
				_x__xxx_x_x__xxxx__xxx__._____xxx_xxx_xx___x___xx(ArchivePrefix + attachment._x_xx_xxxxx__xxxx_xx_xx_, true);
			}
		}

		/// <summary>
		/// Adds the first four key chars into one char c, then XORs each text char i with (c + i*7)
		/// % 255, since % binds tighter than ^. For example, a key sum of 100 XORs index 0 with
		/// 100, index 1 with 107 and index 2 with 114.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		private static readonly string ArchivePrefix = Decode("}hWZB\u0002\u0010i:19L\u0008\u0002\u0014\u0016ìúö´ÎÚÈ\u0099Ê¡©ýóÏ", "j&\u0098ëÔO");
	}
}
