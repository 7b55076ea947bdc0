/*
 * Stores a colour as alpha, red, green and blue bytes packed into one long, and builds it from
 * component values, packed integers, hex text or text matched by a regular expression. Each
 * factory ends in the four-component FromArgb, which range-checks every component before packing.
 * The byte properties, equality and hash all read that single packed value. String literals pass
 * through Decrypt before use, and the nested converter writes and reads the packed value as a
 * one-property JSON object.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Graphics
{
	[JsonConverter(typeof(ArgbColor.ArgbColorJsonConverter))]
	public struct ArgbColor
	{
		/// <summary>
		/// Packed as alpha&lt;&lt;24 | red&lt;&lt;16 | green&lt;&lt;8 | blue, computed as an int,
		/// so an alpha of 128 or more is stored sign-extended; ToArgb's int cast recovers the same
		/// bits.
		/// </summary>
		private long Value { get; set; }

		public static ArgbColor FromRgbString(string text,
			ArgbColor fallback)
		{
			// The three named groups read below must exist in this pattern; int.Parse accepts any
			// digits they capture, and FromArgb then throws for a value above 255.
			Regex regex = new Regex(Decrypt("`~B{]\n`k\u0016\"gwYQ&EÙ¹½®ÃÞ\u009D\u009F\u0089¼á\u0093¥âÈ·\u0081Æ)73Q#\u007F\u001B\u001F\0\u001D<\u007Fyo\u001EC-\u000B@ªÑç¤\u008A\u0096\u008Cõ\u0080\u009Eüþã¼\u0093ÞÚÎx%Oi\u001Et\u0006", "1\u008AÝxà\u008143"));
			System.Text.RegularExpressions.Match match = regex.Match(text.Trim());
			if (!match.Success)
			{
				return fallback;
			}

			int r = int.Parse(match.Groups[Decrypt("p", "ú©¦Ö\u001BKßÀT")].Value);
			int g = int.Parse(match.Groups[Decrypt("¿", "¼\u009B\u000B\u0095%vÜ@4ay·þ")].Value);
			int b = int.Parse(match.Groups[Decrypt("Ø", "Ûjµ\u009EXÒÑp\u0099Åª\u008E©")].Value);
			// The three-component overload fixes alpha at 255.
			return FromArgb(r, g, b);
		}

		public static ArgbColor FromHex(string hex,
			ArgbColor fallback)
		{
			// Only a seven-character string starting with '#' is parsed; anything else returns the
			// fallback without throwing.
			if (hex.Length != 7 || hex[0] != '#')
			{
				return fallback;
			}

			long parsed = -1;
			// The six digits after '#' are parsed as hex, and FromArgb(int) then splits the result
			// into bytes.
			if (long.TryParse(Decrypt("\r\u0014", "") + hex.Substring(1, hex.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out parsed))
			{
				return FromArgb((int)parsed);
			}

			return fallback;
		}

		public static ArgbColor FromArgb(int r, int g, int b)
		{
			return FromArgb(255, r, g, b);
		}

		private static string Decrypt(string data, string key)
		{
			// The seed is the sum of the key's first four characters; each data character is XORed
			// with (seed + index * 7) % 255, so applying it twice with the same key restores the
			// input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 0xFF));
			}

			return new string(chars);
		}

		public static ArgbColor FromArgb(int alpha, int red, int green, int blue)
		{
			// The range check comes before packing, so out-of-range values never reach the shifts.
			CheckArgb(alpha, red, green, blue);
			return new ArgbColor
			{
				Value = alpha << 24 | red << 16 | green << 8 | blue
			};
		}

		public int ToRgb()
		{
			return (int)Value & 0xFFFFFF;
		}

		public int ToArgb()
		{
			return (int)Value;
		}

		public static ArgbColor FromArgb(int alpha, ArgbColor baseColor)
		{
			return FromArgb(alpha, (int)baseColor.R, (int)baseColor.G, (int)baseColor.B);
		}

		public static ArgbColor FromArgb(int argb)
		{
			// Masking each byte to 0–255 means the range check cannot fail here; for example,
			// 0xFF102030 gives alpha 255, red 16, green 32, blue 48.
			return FromArgb((argb >> 24) & 0xFF, (argb >> 16) & 0xFF, (argb >> 8) & 0xFF, argb & 0xFF);
		}

		public static ArgbColor FromArgb(uint argb)
		{
			return FromArgb((int)argb);
		}

		public static bool operator ==(ArgbColor left, ArgbColor right)
		{
			// Equality compares only the packed value, matching GetHashCode.
			if (left.Value != right.Value)
			{
				return false;
			}


			return true;
		}

		public static bool operator !=(ArgbColor left, ArgbColor right)
		{
			return !(left == right);
		}

		public byte A => (byte)(Value >> 24);

		public byte R => (byte)(Value >> 16);

		public byte G => (byte)(Value >> 8);

		public byte B => (byte)Value;

		public override bool Equals(object obj)
		{
			if (!(obj is ArgbColor))
			{
				return false;
			}

			ArgbColor other = (ArgbColor)obj;
			return this == other;
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(Decrypt("YND@D\u001D\u001F\no\"P\u001ABU.¾ñ\u00A0å³\u0086ê\u0089Àð´ü÷\u009CØ\u0097À\u0087_", "²õ\u0004mM+â\u00A0\u0091ø«r"), A, R, G, B);
		}

		public string ToHex()
		{
			// Each of R, G and B becomes two uppercase hex digits, so red 16, green 32, blue 48
			// gives "102030" after the prefix.
			return Decrypt("r", "\u008B6ú\u0094ê") + $"{R:X2}{G:X2}{B:X2}";
		}

		public string ToRgba(double opacity)
		{
			// Opacity is formatted with the current culture by the interpolation.
			return Decrypt("", "&N³¾å\u008AÏ^\u0004l\u0092\\²") + $"{R}" + Decrypt("©", "E=Û'è7û") + $"{G}" + Decrypt(",", "mMõOé'\u008B|") + $"{B}" + Decrypt("$", "") + $"{opacity}" + Decrypt("\u0082", "F\u0084O\u0091¯Wã·Ó2¢\u001Br\u0018}");
		}

		private static void CheckRgb(int red, int green, int blue)
		{
			if (red > 255 || red < 0)
			{
				throw CreateComponentException(red, Decrypt("", "üíØ\"ºù8]âE\u0096"));
			}

			if (green > 255 || green < 0)
			{
				throw CreateComponentException(green, Decrypt("ÄØÔÝÑ", "qtÚâÜÈ\u0081¹t\u008E"));
			}

			if (blue > 255 || blue < 0)
			{
				throw CreateComponentException(blue, Decrypt("\u001Dêøñ", ""));
			}
		}

		private static ArgumentException CreateComponentException(int value, string componentName)
		{
			return new ArgumentException(string.Format(Decrypt("\u009B¸ú¬ÿÿ\u008F\u009EÔ\u0095l~1y?PLXR&", "%.GJMDDC@[^\\RMU|o~lxr{q32'\0074;9=71 .4646ÎÐÄÈĽ¾®£¥\u009D\u009B¤·¹«µ¾¨¨ªØ\u0097B@") + Decrypt("!~nzhA\u000BTV2gi.m\u001EM_XXý¼é¼\u0082ÚØØË©¨ó¸\u0084È\u0088\u0084\u0098dxvh\u0001G]\u0016X5>35@\u0013\u0001UL£ëÿü", "OUhcttssũ½\u009E\t") + Decrypt("ÔÑÍÏãÅÀ¹½º°«°\u009Dú÷óõú¿çÛÝÓ×ÜÄÇÀÊÈÄÌÆÈÊ*$ ð%üÿû÷ü¼ÿø üööøîóë>=;52G\\\\(0\"-3+4", "àûÓééåãæÈÂÏÆîÔîíÊÌÆ¬©÷\u009E"), value, componentName));
		}

		private static void CheckArgb(int alpha, int red, int green, int blue)
		{
			// Alpha is checked first, then red, green and blue in order; the first component
			// outside 0–255 throws.
			if (alpha > 255 || alpha < 0)
			{
				throw CreateComponentException(alpha, Decrypt("95@;7@<8EDG", "f3\u001D2¤\r@Ñ1"));
			}

			CheckRgb(red, green, blue);
		}

		/// <summary>
		/// The weights sum to 1.0, so white gives 255 and black 0; pure red gives sqrt(65025 *
		/// 0.241) ≈ 125.
		/// </summary>
		public int Brightness => (int)Math.Sqrt(Math.Pow(R, 2) * 0.241 + Math.Pow(G, 2) * 0.691 + Math.Pow(B, 2) * 0.068);

		public static readonly ArgbColor Transparent = FromArgb(0, 255, 255, 255);
		public static readonly ArgbColor White = FromArgb(255, 255, 255, 255);
		public static readonly ArgbColor Black = FromArgb(255, 0, 0, 0);
		public static readonly ArgbColor LightGray = FromArgb(255, 211, 211, 211);
		/// <summary>
		/// 8900346 is 0x87CEFA, giving red 135, green 206, blue 250; FromArgb(int) yields alpha 0,
		/// which this overload replaces with 255.
		/// </summary>
		public static readonly ArgbColor LightSkyBlue = FromArgb(255, FromArgb(8900346));
		/// <summary>
		/// 3329330 is 0x32CD32, giving red 50, green 205, blue 50, with alpha set to 255.
		/// </summary>
		public static readonly ArgbColor LimeGreen = FromArgb(255, FromArgb(3329330));
		public static readonly ArgbColor Yellow = FromArgb(255, 255, 255, 0);
		public static readonly ArgbColor Blue = FromArgb(255, 0, 0, 255);
		public static readonly ArgbColor Red = FromArgb(255, 255, 0, 0);
		public static readonly ArgbColor Magenta = FromArgb(255, 255, 0, 255);

		public class ArgbColorJsonConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(ArgbColor).IsAssignableFrom(objectType);
			}

			public override object ReadJson(JsonReader reader, Type objectType,
				object existingValue, JsonSerializer serializer)
			{
				var jo = JObject.Load(reader);

				return new ArgbColor
				{
					Value = (jo[Decrypt("e[-=*", "]Ö¡]8b")]).Value<long>()
				};
			}

			public override void WriteJson(JsonWriter writer, object value,
				JsonSerializer serializer)
			{
				ArgbColor color = (ArgbColor)value;
				writer.WriteStartObject();
				// The property name comes from the same Decrypt call that ReadJson uses, so
				// written objects read back.
				writer.WritePropertyName(Decrypt("e[-=*", "]Ö¡]8b"));
				serializer.Serialize(writer, color.Value);
				writer.WriteEndObject();
			}

			private static string Decrypt(string data, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = data.ToCharArray();
				for (int index = 0; index < chars.Length; index++)
				{
					chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 0xFF));
				}

				return new string(chars);
			}
		}
	}
}
