/*
 * Color packs alpha, red, green and blue into one Argb value, with alpha in bits 24–31 down to
 * blue in bits 0–7. Factory methods parse regex-matched or hex text, or take components, another
 * color or a packed int. All of them end in the four-component FromArgb, which range-checks each
 * component before shifting it into place. The channel properties shift the packed value back out,
 * while equality and hashing compare only Argb. The text formatters build strings around pieces
 * produced by the XOR routine.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.ColorValues
{
	[JsonConverter(typeof(Color.ColorJsonConverter))]
	public partial struct Color
	{
		/// <summary>
		/// FromArgb builds this from an int expression, so alpha 128 or more makes it negative;
		/// opaque black is -16777216.
		/// </summary>
		private long Argb
		{
			get;
			set;
		}

		/// <summary>
		/// A failed match returns fallback. A match parses three named groups into an opaque color,
		/// which throws ArgumentException if a value is above 255.
		/// </summary>
		public static Color FromRgbString(
			string text,
			Color fallback)
		{
			Regex regex = new Regex(Decrypt("", "²Ò\u0085\u0005:"));
			Match match = regex.Match(text.Trim());
			if (!match.Success)
			{
				return fallback;
			}
			int red = int.Parse(match.Groups[Decrypt("\u0089", "Ã(\u008Ea")].Value);
			int green = int.Parse(match.Groups[Decrypt("&", "\u009F\u0006\t²H")].Value);
			int blue = int.Parse(match.Groups[Decrypt("\u0002", "")].Value);
			return FromArgb(red, green, blue);
		}

		/// <summary>
		/// Anything other than '#' plus six characters returns fallback. The parsed number is cast
		/// to int, so whatever lands in bits 24–31 becomes alpha.
		/// </summary>
		public static Color FromHexString(
			string hex,
			Color fallback)
		{
			if (
				hex.Length != 7
				|| hex[0] != '#')
			{
				return fallback;
			}
			long value = -1L;
			if (
				long.TryParse(
					Decrypt("Ze", "") 
					+ hex.Substring(1, hex.Length - 1), 
					NumberStyles.HexNumber, 
					CultureInfo.CurrentCulture, 
					out value))
			{
				return FromArgb((int)value);
			}
			return fallback;
		}

		/// <summary>
		/// Same XOR routine as the converter's: the seed comes from the first four key chars, and
		/// each char is XORed with (seed + i * 7) % 255.
		/// </summary>
		private static string Decrypt(
			string text, 
			string key)
		{
			char seed = 
				(char)(key[0] + 
				key[1] + 
				key[2] + 
				key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public static Color FromArgb(
			int red,
			int green,
			int blue)
		{
			return FromArgb(255, red, green, blue);
		}

		public static Color FromArgb(
			int alpha,
			int red,
			int green,
			int blue)
		{
			// The check must come first, because an oversized component spills into its neighbour:
			// red 256 << 16 sets bit 24, which belongs to alpha.
			CheckArgb(alpha, red, green, blue);
			return new Color
			{
				Argb =
					alpha << 24
					| red << 16
					| green << 8
					| blue
			};
		}

		public int ToArgb()
		{
			return (int)Argb;
		}

		public static Color FromArgb(
			int alpha,
			Color color)
		{
			return FromArgb(alpha, (int)color.R, (int)color.G, (int)color.B);
		}

		/// <summary>
		/// The &amp; 255 masks away sign-extended bits from the arithmetic shift; for -16777216,
		/// &gt;&gt; 24 gives -1 and the mask makes alpha 255. 0x11223344 gives alpha 17, red 34,
		/// green 51 and blue 68.
		/// </summary>
		public static Color FromArgb(int argb)
		{
			return FromArgb(argb >> 24 & 255, argb >> 16 & 255, argb >> 8 & 255, argb & 255);
		}

		/// <summary>
		/// In the default unchecked context the cast keeps the bits, so 0xFF000000u becomes
		/// -16777216 and then alpha 255.
		/// </summary>
		public static Color FromArgb(uint argb)
		{
			return FromArgb((int)argb);
		}

		/// <summary>
		/// Equality looks only at the packed value, so equal channels mean equal colors.
		/// </summary>
		public static bool operator ==(Color left, Color right)
		{
			if (left.Argb != right.Argb)
			{
				return false;
			}
			return true;
		}

		public static bool operator !=(Color left, Color right)
		{
			return !(left == right);
		}

		public byte A => (byte)(Argb >> 24);

		public byte R => (byte)(Argb >> 16);

		public byte G => (byte)(Argb >> 8);

		public byte B => (byte)Argb;

		public static readonly Color Transparent = 
			FromArgb(0, 255, 255, 255);

		public static readonly Color White =
			FromArgb(255, 255, 255, 255);

		public static readonly Color Black = 
			FromArgb(255, 0, 0, 0);

		public static readonly Color LightGray =
			FromArgb(255, 211, 211, 211);

		/// <summary>
		/// FromArgb(int) gives alpha 0 for values below 2^24, so the outer call sets alpha to 255.
		/// </summary>
		public static readonly Color LightSkyBlue = 
			FromArgb(255, FromArgb(8900346));

		public static readonly Color LimeGreen = 
			FromArgb(255, FromArgb(3329330));

		public static readonly Color Yellow = 
			FromArgb(255, 255, 255, 0);

		public static readonly Color Blue =
			FromArgb(255, 0, 0, 255);

		public static readonly Color Red = 
			FromArgb(255, 255, 0, 0);

		public static readonly Color Magenta =
			FromArgb(255, 255, 0, 255);

		public override bool Equals(object obj)
		{
			if (!(obj is Color))
			{
				return false;
			}
			Color other = (Color)obj;
			return this == other;
		}

		/// <summary>
		/// Hashing the same field equality compares keeps hashes consistent with ==.
		/// </summary>
		public override int GetHashCode()
		{
			return Argb.GetHashCode();
		}

		public override string ToString()
		{
			string format = Decrypt("I~tpT\roz\u007F2`*rE>N\u0001°õ£¶Ú\u0099Ð\u0080Äìç\u008Cè§Ð\u0097¬", ")@´ëÔDÁ\u0091\u0012¯");
			// A, R, G and B become format arguments 0 to 3, in that order.
			object[] args = new object[4] { A, R, G, B };
			return string.Format(format, args);
		}

		/// <summary>
		/// Each channel is written as two uppercase hex digits, so red 10 gives "0A". Alpha is left
		/// out.
		/// </summary>
		public string ToHexString()
		{
			return Decrypt("{", ";u\u0008\u009FNèá") + 
				string.Format(
					"{0:X2}{1:X2}{2:X2}", 
					R, 
					G, 
					B);
		}

		/// <summary>
		/// Interpolation formats alpha with the current culture.
		/// </summary>
		public string ToRgbaString(double alpha)
		{
			return Decrypt("EY'-{", "") + 
				$"{R}" + 
				Decrypt(":", "") + 
				$"{G}" + 
				Decrypt("A", "") + 
				$"{B}" + 
				Decrypt("R", "") + 
				$"{alpha}" + 
				Decrypt("©", "N5N®¯½Ëx13\u009Ak");
		}

		/// <summary>
		/// Each component must be 0–255 inclusive. They are checked in the order red, green, blue,
		/// so the first bad one is reported.
		/// </summary>
		private static void CheckRgb(
			int red,
			int green,
			int blue)
		{
			if (red > 255
				|| red < 0)
			{
				throw CreateComponentException(red, Decrypt("\u0004\u0018à", "Á¦&çzò\u0012Ú\u000B"));
			}
			if (green > 255
				|| green < 0)
			{
				throw CreateComponentException(green, Decrypt("Ý³\u00ADª¸", ""));
			}
			if (blue > 255
				|| blue < 0)
			{
				throw CreateComponentException(blue, Decrypt("ÂËÛÐ", "Âi±ÂR\u0004/\u0084fI\u0003Í("));
			}
		}

		/// <summary>
		/// value and name are format arguments 0 and 1 for a message joined from three XOR-routine
		/// pieces.
		/// </summary>
		private static ArgumentException CreateComponentException(int value, string name)
		{
			return new ArgumentException(
				string.Format(
					Decrypt(
						"¼ıļýÂóĀŲÃģÛŹĶĻáģ¢âą²",
						"îÖÛ`\u0096ÚjàÒ\u000BQ*ö!ß³ø")
						+ Decrypt("", "")
						+ Decrypt(
							"Ì\u009F\u009Fqz0cvDB\u0013U3h*'(\u0005\u0007R\rï§¼\u00A0©\u008D",
							"'2èª(æ\u0096\tnþK"), 
					value, name));
		}

		/// <summary>
		/// Alpha is checked before the RGB components.
		/// </summary>
		private static void CheckArgb(
			int alpha,
			int red,
			int green,
			int blue)
		{
			if (alpha > 255 || alpha < 0)
			{
				throw CreateComponentException(alpha, Decrypt("Z.986", ""));
			}
			CheckRgb(red, green, blue);
		}

		/// <summary>
		/// The weights sum to 1.0, so the result lies in 0–255: white gives sqrt(255² × 1.0) = 255
		/// and black gives 0. The cast truncates any fraction.
		/// </summary>
		public int Brightness => (int)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068);
	}
}
