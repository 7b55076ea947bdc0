/*
 * Represents a color as one packed alpha-red-green-blue value and converts it to and from channel
 * integers, hex strings, RGB text, CSS rgba text and JSON. Every factory passes through
 * FromArgb(alpha, red, green, blue), which range-checks each channel and packs them as alpha<<24 +
 * red<<16 + green<<8 + blue. The A, R, G and B properties shift that packed value back out. String
 * literals pass through Decode before use, and the nested JSON converter carries its own copy of
 * that helper.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
namespace WelreLio.Drawing
{
	[JsonConverter(typeof(ArgbColor.ArgbColorJsonConverter))]
	public struct ArgbColor
	{
		/// <summary>
		/// Equality, hashing and JSON all use this one packed value, and ReadJson sets it directly
		/// without the channel range checks.
		/// </summary>
		private long Argb { get; set; }

		/// <summary>
		/// Trims the text and matches it against a pattern from Decode, returning fallback when it
		/// does not match. Otherwise it parses three named groups and builds an opaque color, and a
		/// parsed value above 255 throws ArgumentException from CheckRgb instead of returning
		/// fallback.
		/// </summary>
		public static ArgbColor FromRgbString(string text, ArgbColor fallback)
		{
			var regex = new Regex(Decode("*8\u00041\u0007DÞ¡Ìä¡\u008D\u0093\u008Fèÿ\u0093ÿûä¹\u0090ÃÕ2u&Jn\u001B\u0007nJ\u007Foqi\u001B]1AUFÛö¥·\u0091Ô\u0099ëÍúà\u008F©ÞÀÐÊ¿;W#7\u0018uT\u0007\u0011w6{\u0005\u0013X2\\", "\u007FÆ¼UÎó\u000F"));
			var match = regex.Match(text.Trim());
			if (!match.Success)
			{
				return fallback;
			}
			var red = int.Parse(match.Groups[Decode("\u008E", "4Há~nHÎ\u000E\u000EN»\u000B4")].Value);
			var green = int.Parse(match.Groups[Decode("h", "")].Value);
			var blue = int.Parse(match.Groups[Decode(";", "\u009B¸È\\\u0094¼°'")].Value);
			return FromArgb(red, green, blue);
		}

		public static ArgbColor FromHexString(string hex, ArgbColor fallback)
		{
			// Only '#' followed by six characters is accepted; any other length or first character
			// returns fallback.
			if (hex.Length != 7 || hex[0] != '#')
			{
				return fallback;
			}
			var value = -1L;
			// The six characters after '#' are parsed as hex behind a prefix from Decode. A parse
			// failure returns fallback, and success is split into channels by FromArgb(int).
			if (long.TryParse(Decode("Y`", "\u009Da×Hð") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
			{
				return FromArgb((int)value);
			}
			return fallback;
		}
		public static ArgbColor FromArgb(int red, int green, int blue)
		{
			return FromArgb(255, red, green, blue);
		}

		/// <summary>
		/// XORs character i with (seed + i*7) % 255, where seed is the sum of the key's first four
		/// characters truncated to a char. Running it twice with the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}
		public static ArgbColor FromArgb(int alpha, int red, int green, int blue)
		{
			CheckArgb(alpha, red, green, blue);
			// Alpha lands in the top byte and blue in the lowest, so (17, 34, 51, 68) packs to
			// 0x11223344.
			return new ArgbColor() { Argb = (alpha << 24) + (red << 16) + (green << 8) + blue };
		}

		public int ToRgb()
		{
			// The 0xFFFFFF mask keeps the red, green and blue bytes and drops alpha.
			return (int)(this.Argb & 16777215);
		}

		public int ToArgb()
		{
			return (int)this.Argb;
		}
		public static ArgbColor FromArgb(int alpha, ArgbColor baseColor)
		{
			// Keeps the base color's red, green and blue and replaces only alpha.
			return FromArgb(alpha, (int)baseColor.R, (int)baseColor.G, (int)baseColor.B);
		}
		public static ArgbColor FromArgb(int argb)
		{
			// Splits the four bytes, so 0x11223344 gives alpha 17, red 34, green 51 and blue 68;
			// any int yields in-range channels.
			return FromArgb((argb >> 24) & 255, (argb >> 16) & 255, (argb >> 8) & 255, argb & 255);
		}
		public static ArgbColor FromArgb(uint argb)
		{
			return FromArgb((int)argb);
		}

		public static readonly ArgbColor Transparent = FromArgb(0, 255, 255, 255);
		public static readonly ArgbColor White = FromArgb(255, 255, 255, 255);
		public static readonly ArgbColor Black = FromArgb(255, 0, 0, 0);
		public static readonly ArgbColor LightGray = FromArgb(255, 211, 211, 211);
		/// <summary>
		/// The inner value has a zero top byte, so the outer call sets alpha to 255 and keeps red,
		/// green and blue.
		/// </summary>
		public static readonly ArgbColor LightSkyBlue = FromArgb(255, (FromArgb(8900346)));
		public static readonly ArgbColor LimeGreen = FromArgb(255, (FromArgb(3329330)));
		public static readonly ArgbColor Yellow = FromArgb(255, 255, 255, 0);
		public static readonly ArgbColor Blue = FromArgb(255, 0, 0, 255);
		public static readonly ArgbColor Red = FromArgb(255, 255, 0, 0);
		public static readonly ArgbColor Magenta = FromArgb(255, 255, 0, 255);

		/// <summary>
		/// Each channel property shifts the packed value and truncates to a byte, which keeps only
		/// that channel's eight bits.
		/// </summary>
		public byte A
		{
			get
			{
				return (byte)(this.Argb >> 24);
			}
		}

		public byte R
		{
			get
			{
				return (byte)(this.Argb >> 16);
			}
		}

		public byte G
		{
			get
			{
				return (byte)(this.Argb >> 8);
			}
		}

		public byte B
		{
			get
			{
				return (byte)this.Argb;
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ArgbColor))
			{
				return false;
			}
			var other = (ArgbColor)obj;
			return this == other;
		}

		public override int GetHashCode()
		{
			return this.Argb.GetHashCode();
		}
		/// <summary>
		/// Colors are equal only when all four channels match, because the whole packed value is
		/// compared.
		/// </summary>
		public static bool operator ==(ArgbColor left, ArgbColor right)
		{
			if (left.Argb != right.Argb)
			{
				return false;
			}
			return true;
		}
		public static bool operator !=(ArgbColor left, ArgbColor right)
		{
			return !(left == right);
		}
		public override string ToString()
		{
			return string.Format(Decode("åÂØÔ°é\u008B\u0096ã\u009EÜ\u008EÖ\"[-l/X\0\u0013}|3}+qD)O\u0002³úÓ", ""), this.A, this.R, this.G, this.B);
		}
		public string ToHexString()
		{
			// Writes a prefix from Decode, then two uppercase hex digits per channel without
			// alpha, so red 255, green 0, blue 16 gives FF0010 after the prefix.
			return Decode("X", "\u008CeU4Õ") + $"{this.R:X2}{this.G:X2}{this.B:X2}";
		}

		public string ToCssRgba(double opacity)
		{
			// Joins decoded fragments around the decimal channels and opacity. Opacity is not
			// clamped and is formatted with the current culture.
			return Decode("ÕÉ×Ýë", "ënì`") + $"{this.R}" + Decode("/", "gq\"\u0008") + $"{this.G}" + Decode("M", "") + $"{this.B}" + Decode("m", "2\u0019ó\u0002±Uó{MÅ¸\u0090R") + $"{opacity}" + Decode("\u0093", "¡÷ÕK=!@Ý~\u0010Ò\u008FáÙM[\u0083");
		}

		public class ArgbColorJsonConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(ArgbColor).IsAssignableFrom(objectType);
			}
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				var json = JObject.Load(reader);
				// Reads one property as a long straight into Argb, without going through
				// FromArgb's checks.
				return new ArgbColor() { Argb = json[Decode("", "\u0083~É\u007FÃl")].Value<long>() };
			}
			private static string Decode(string text, string key)
			{
				var seed = (char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for (var i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
				}
				return new string(chars);
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				var color = (ArgbColor)value;
				writer.WriteStartObject();
				writer.WritePropertyName(Decode("l $:3", "\u0093gÚd\u009Aý"));
				// Writes the raw packed value, not separate channels, as the object's only
				// property.
				serializer.Serialize(writer, color.Argb);
				writer.WriteEndObject();
			}
		}
		public int Brightness
		{
			get
			{
				// The weights sum to 1.0, so white gives sqrt(255²) = 255 and black gives 0. The
				// cast truncates the result.
				return (int)Math.Sqrt(Math.Pow(this.R, 2) * 0.241 + Math.Pow(this.G, 2) * 0.691 + Math.Pow(this.B, 2) * 0.068);
			}
		}

		private static void CheckRgb(int red, int green, int blue)
		{
			if (red > 255 || red < 0)
			{
				throw CreateRangeException(red, Decode("úêò", "!\u000CÀ\u009Af"));
			}
			if (green > 255 || green < 0)
			{
				throw CreateRangeException(green, Decode("ÉÇÙ¦¤", "í\u0004zB_«"));
			}
			if (blue > 255 || blue < 0)
			{
				throw CreateRangeException(blue, Decode("", "xõ\u0091ì\u009C¼j\u00A0ÀéÑ"));
			}
		}

		private static ArgumentException CreateRangeException(int value, string name)
		{
			return new ArgumentException(string.Format(Decode("·ì®Ø\u008B\u0093Ó²è¡¹©Ä\u008AÒ\u008F`dfr", "h\u000Eg²vâ\u008Aõz") + Decode("", "") + Decode("\u001A--<%}\u0010\u0003\u0013\u0017\u00A0èüµùÒßÐÔ\u009F²¢ôé×ÜÞ", ""), value, name));
		}
		private static void CheckArgb(int alpha, int red, int green, int blue)
		{
			// Alpha is checked before red, green and blue, so the exception names the first
			// out-of-range channel in that order.
			if (alpha > 255 || alpha < 0)
			{
				throw CreateRangeException(alpha, Decode("-?*\t\t", "\u0087O¨Ì ¹1\u008D"));
			}
			CheckRgb(red, green, blue);
		}
	}
}
