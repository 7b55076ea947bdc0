/*
 * Command keyed Attachment.DecryptPermanently that, for each listed item, asks a static method for
 * another path based on the item's stored path. When a path comes back and differs from the stored
 * one, the command copies that file to the stored path minus its trailing suffix and deletes the
 * stored file. If a file already sits at the target path, nothing is overwritten and a message is
 * shown instead. In both cases an inherited call then receives two values from the item.
 */
using System.IO;
using WelreLio;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.DecryptPermanently")]
	public class DecryptAttachmentPermanentlyCommand : __xxx_x___xx_xxx__x_xxxx
	{
		public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
		{
			return __x_____x_xx___x______xx;
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return __x_____x_xx___x______xx && _xxx_x_xxxx_xxxxx___xxxx;
		}

		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			foreach (__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item in _x_xx__xxxxx__xxxxx___xx)
			{
				string text = _x_xxx__x_x_x___x__xx__x._____xxx_xxxxxx_x___x_(item.__xxx___x___x____xx__xxx);
				if (text != null && text != item.__xxx___x___x____xx__xxx)
				{
					// Remove keeps everything before the last N characters, where N is the length
					// of the static suffix that EncryptAttachmentCommand appends; a 14-character
					// path with a 4-character suffix keeps its first 10.
					string text2 = item.__xxx___x___x____xx__xxx.Remove(item.__xxx___x___x____xx__xxx.Length - WelreLio.__xx__x__x_x__xxxxxx_x_x.___xx_x_x__x_xx__x___xx._xx___xxxx__xx_x__x_xx_.Length);
					if (File.Exists(text2))
					{
						___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "àÂIåsív"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("", "êÊøë/\u0011ñ¬"), 1, false));
					}
					else
					{
						File.Copy(text, text2);
						File.Delete(item.__xxx___x___x____xx__xxx);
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
	}
}
