/*
 * Supplies static layout values that each pick one of two constants, depending on whether the
 * string read from ___xx__xx__xx___xxx_x_x equals __x__xxxxx___xx_x__x_xxx. When given a listed
 * model, ___x__xxxxx_x_______xx_ stores that constant in a separate property and sets a flag in
 * another class. ___xx__xx_xxx_x_x_xx_ tags file names with the current value.
 */
#region

using System.Linq;
using WelreLio;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

#endregion

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _xx_xx__xxxxx_xx__x___x_
	{
		/// <summary>
		/// Models are matched exactly and case-sensitively.
		/// </summary>
		static readonly string[] SupportedModels = new string[6]
			{ "GA401IVC", "GZ301VVC", "GZ301VUC", "GZ301VFC", "GZ301VJC", "GZ301VIC" };

		public const string __x__xxxxx___xx_x__x_xxx = "ACR-2020-1";
		const string ModelGa401Ivc = "GA401IVC";
		const string ModelGz301Vvc = "GZ301VVC";
		const string ModelGz301Vuc = "GZ301VUC";
		const string ModelGz301Vfc = "GZ301VFC";
		const string ModelGz301Vjc = "GZ301VJC";
		const string ModelGz301Vic = "GZ301VIC";

		public static string __x__x_xx_xxx__xx___xx_x { get; set; }

		/// <summary>
		/// Read again on every access, so the values below follow later changes.
		/// </summary>
		public static string _x___x_xxx_x__x__xx_x_x => ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xx_____x__x_______x;

		public static int ___xx___xxxx_xx_xxx_x__ =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 23 : 132;

		/// <summary>
		/// When the value does not match, this falls back to ___xx___xxxx_xx_xxx_x__, which gives
		/// 132.
		/// </summary>
		public static int _xx__xx_xxxxxxx_xxx_xxx =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 30 : ___xx___xxxx_xx_xxx_x__;

		public static int _xxxxxxx___x_xxx___x___x =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 220 : 125;

		public static int _xxxx__xx___xxx___xxx__x =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 670 : 165;

		public static Xwt.Drawing.Color _______x_xx_______x_xxx => Xwt.Drawing.Colors.White;

		public static string ___xx___x___x_xx__xxx_ =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx
				? Decode("\u009BÚ", "W\u000BÛ¯¾)=")
				: global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u0015wÔ\u0094F"), 0, false) +
				  Decode("ê", "");

		public static int __xxx___x__x_x_xx_x__xx_ =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 24 : 16;

		public static int _x__xx____x__x_xx_xxx => _x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 12 : 12;

		public static bool ___x_xxx_x_x__xx_x_xxxxx =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? true : false;

		public static bool ___x_xxxx__x____x_x___ =>
			_x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? true : false;

		/// <summary>
		/// Returns -1 when the value does not match.
		/// </summary>
		public static int __x_x_xx__x_xxxxxx__x => _x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 368 : -1;

		public static int __x_xx__xx__xx___x_x___ => _x___x_xxx_x__x__xx_x_x == __x__xxxxx___xx_x__x_xxx ? 698 : -1;

		/// <summary>
		/// Inserts a separator and the value before the last dot: with value V, "a.b.png" becomes
		/// "a.b" + separator + V + ".png". For a name with no dot, the separator and value are
		/// appended; a null or empty value returns the name unchanged.
		/// </summary>
		public static string ___xx__xx_xxx_x_x_xx_(string fileName)
		{
			if (string.IsNullOrEmpty(_x___x_xxx_x__x__xx_x_x))
			{
				return fileName;
			}

			int dotIndex = fileName.LastIndexOf('.');
			if (dotIndex == -1)
			{
				return fileName + Decode("V", "U\u0013+äGÎÄ·)V¹") + _x___x_xxx_x__x__xx_x_x;
			}

			string baseName = fileName.Substring(0, dotIndex);
			string extension = fileName.Substring(dotIndex);
			return baseName + Decode("Æ", "u\u000E\u001FF2") + _x___x_xxx_x__x__xx_x_x + extension;
		}

		/// <summary>
		/// An unlisted model changes nothing, and nothing in this method resets the property or the
		/// flag.
		/// </summary>
		public static void ___x__xxxxx_x_______xx_(string model)
		{
			if (SupportedModels.Contains(model))
			{
				_xx_xx__xxxxx_xx__x___x_.__x__x_xx_xxx__xx___xx_x = __x__xxxxx___xx_x__x_xxx;
				WelreLio._x_____x_xxxxxx__xx___x._xxx_xxxxx_x___x_x_xx._xx______x__xx_xxx___ = true;
			}
		}

		/// <summary>
		/// Uses the same XOR scheme as the other Decode methods, taking its seed from key
		/// characters 0 to 3.
		/// </summary>
		static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
