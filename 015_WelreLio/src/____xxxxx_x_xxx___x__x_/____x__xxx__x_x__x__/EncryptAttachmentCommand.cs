/*
 * Command keyed Attachment.Encrypt for a single item whose Type is 1 or 9. It builds an info
 * object from the item's path and acts only when a value read from that object equals a fixed
 * text. It then passes the path, the path plus a static suffix, and two values from the info
 * object to a static routine. After that it removes the original file.
 * DecryptAttachmentPermanentlyCommand strips that same suffix.
 */
using System;
using System.IO;
using WelreLio;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.Encrypt")]
	public class EncryptAttachmentCommand : __xxx_x___xx_xxx__x_xxxx
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			if (!__x__x__x_x__xx__x___ || __x___x__x_xx_xxx_xxxx_)
			{
				return false;
			}
			return true;
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			// Both flags are checked before the loop, so a disabled state returns false without
			// inspecting items; any item whose Type is neither 1 nor 9 also returns false.
			if (__x___x__x_xx_xxx_xxxx_ || !_xxx_x_xxxx_xxxxx___xxxx)
			{
				return false;
			}
			foreach (__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item in _x_xx__xxxxx__xxxxx___xx)
			{
				if (item.__x___x__x_xx____xxxx.Type != (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x)1 && item.__x___x__x_xx____xxxx.Type != (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x)9)
				{
					return false;
				}
			}
			// The count test comes last, so an empty list passes the loop and fails here.
			return _x_xx__xxxxx__xxxxx___xx.Count == 1;
		}

		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			foreach (__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item in _x_xx__xxxxx__xxxxx___xx)
			{
				_xxx__x_x_x___x_____x_x_ encryptionInfo = new _xxx__x_x_x___x_____x_x_(item.___x__x_xx___x_xxxx_x_xx);
				if (encryptionInfo.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x) == WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÞÈÉÃÙÚê\u008E¼º\u0092\u009E\u009E\u0081ÒAeqkYWZ", "¸å6ÅÆl*$\u00A0D~Ò\u0014"), 0, false))
				{
					_xx__x____xx____xxxxxx._xxx__x__xxx_x_xxx_xx__x._x_____xxx__x_xxx__xx__x();
					string text = item.___x__x_xx___x_xxxx_x_xx + WelreLio.__xx__x__x_x__xxxxxx_x_x.___xx_x_x__x_xx__x___xx._xx___xxxx__xx_x__x_xx_;
					_x_xxx__x_x_x___x__xx__x._x_x__xx_x___xx___x__xx(text);
					// The last argument, 1048576, equals 1024 × 1024.
					WelreLio.__xx__x__x_x__xxxxxx_x_x.___xx_x_x__x_xx__x___xx.__xx_xx_x_x_____x_xx__(item.___x__x_xx___x_xxxx_x_xx, text, encryptionInfo._x__x_x_x__x_xxxx_xxx_, encryptionInfo.____xx_x_x___xx__xx____, 1048576);
					// The original is deleted only when the suffixed file exists afterwards, so if
					// nothing was written the source file stays.
					if (File.Exists(text))
					{
						File.Delete(item.___x__x_xx___x_xxxx_x_xx);
					}
					_xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__.___xxx___xx_x_x__xx___xx(item.__xx___xxx_x__x_x_x_xx_, item.___xxxx_x_x__x_xxxxx_x__);
				}
			}
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Built once by the static initializer from a DecodeString result.
		/// </summary>
		private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5aF]Z_+( t\"\u0007\u001F\u000F<ðÿóúÈÊËÛÈ\u0097¥\u0098»°\u0088®\u009B\u0096nk\u007F|", "éñßîñ\u0096V"));
	}
}
