/*
 * Command that copies the path returned by GetAttachmentsFolder for the selected item to the
 * clipboard, creating that directory first if it is missing. Execute passes the container and item
 * id to the public static CopyItemFolderPath, which other code can also call. The two string
 * overrides format one looked-up template with an insert. The insert depends on a flag and, when
 * the flag holds, on whether the item's kind equals RootFolder.
 */
using CalsaVia.ManagedCode;
using CalsaVia.ManagedCode.IO;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xxxx__xx__x___xxxxx__;

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
	[______xx_x_xxxxx_x_x_x_("Edit.CopyPathToItemFolder")]
	public class CopyPathToItemFolderCommand : __xx____xx_x_xxxx__xx__x
	{
		public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			// Both conditions must hold; the second comes from _x_xxx____x___x__x_____x, not from
			// the command context.
			return __xx____xx_x_xxxx__xx__x._xxxxxx_x_x________xxxx_ && _x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx;
		}

		protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			CopyItemFolderPath(__xx____xx_x_xxxx__xx__x.___x_x___xx__xx_x__x__xx, __xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx.Id);
		}

		/// <summary>
		/// This override and the next differ in the index passed to GetText for the template (0
		/// here, 1 below) and in the inserts they choose.
		/// </summary>
		public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			if (!__xx____xx_x_xxxx__xx__x._x_x_x____xx_xx___xxxx__)
				return string.Format(_x___x_xx____xxx_x_xxx__.GetText(__xxxxxx____x_xxx_x___x_, 0, false), _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "ìNð\u0083®wR¢Ï5î)"), 0, false));

			// The kind comparison is reached only when the flag above is true, so the RootFolder
			// case never overrides the flag case.
			var isRootFolder = __xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx._x__xxx_____x___xx_xx___ == ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.RootFolder;
			return string.Format(_x___x_xx____xxx_x_xxx__.GetText(__xxxxxx____x_xxx_x___x_, 0, false), isRootFolder ? _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "FÄ\u000E\u00801@"), 0, false) : _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", "\u0080Vgpæ"), 0, false));
		}

		public override string __x_x____x__xx___xxx_xxx(_xx_xx___x_xxxxx_xx__x__ parameter)
		{
			if (!__xx____xx_x_xxxx__xx__x._x_x_x____xx_xx___xxxx__)
				return string.Format(_x___x_xx____xxx_x_xxx__.GetText(__xxxxxx____x_xxx_x___x_, 1, false), _x___x_xx____xxx_x_xxx__.GetText(DecodeString("ùÞ±º±°»Ë£\u0091\u0090gjd", "ÔÈ\u001F÷JÔ×"), 0, false));

			var isRootFolder = __xx____xx_x_xxxx__xx__x._x__xx_xxx_xx_x______xxx._x__xxx_____x___xx_xx___ == ___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.RootFolder;
			return string.Format(_x___x_xx____xxx_x_xxx__.GetText(__xxxxxx____x_xxx_x___x_, 1, false), isRootFolder ? _x___x_xx____xxx_x_xxx__.GetText(DecodeString("q&9\"98\u0003C \u0013íü÷ÿê", "\u0087\u000Fu0µkr"), 0, false) : _x___x_xx____xxx_x_xxx__.GetText(DecodeString("", ""), 0, false));
		}

		/// <summary>
		/// The path depends only on itemId.
		/// </summary>
		public static void CopyItemFolderPath(_____xxx__x_x____x___x_ brain, global::System.Guid itemId)
		{
			var folderPath = _x___xxx__x_x__x_x_x__.GetAttachmentsFolder(itemId);
			// The Exists check skips creation for a folder that already exists. CreateDirectory
			// also makes missing parents and throws on an invalid path or denied access. In that
			// case the clipboard is left unchanged.
			if (!global::System.IO.Directory.Exists(folderPath))
				global::System.IO.Directory.CreateDirectory(folderPath);

			global::Xwt.Clipboard.SetText(folderPath);
		}

		/// <summary>
		/// The base value with the decoded suffix appended.
		/// </summary>
		public override string _xx___xx_x___xx__x_x_xxx => base._xx___xx_x___xx__x_x_xxx + DecodeString("", "");

		/// <summary>
		/// Same XOR scheme as in the other commands; the key needs at least four chars.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
