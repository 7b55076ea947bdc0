/*
 * Stores a color as one packed ARGB number and builds, compares, formats and serializes it. The
 * factory methods check that each component is in 0..255 and then pack alpha, red, green and blue
 * into bits 24, 16, 8 and 0. The property getters shift those bytes back out. String parsing
 * returns a caller-supplied fallback when the input does not match. Equality, hashing and the JSON
 * converter all work on the packed value alone.
 */
namespace WelreLio.Core
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Text.RegularExpressions;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Instances are meant to come from the FromArgb overloads, which validate the components. A
	/// default-constructed Color has a packed value of zero.
	/// </summary>
	[JsonConverter(typeof(JsonColorConverter))]
	public struct Color
	{

		#region Properties

		#region Public Properties
		/// <summary>
		/// Each getter shifts its byte down to the low eight bits, and the byte cast discards
		/// everything above it.
		/// </summary>
		public byte A
		{
			get
			{
				return (byte)(rgba >> 24);
			}
		}
		public byte R
		{
			get
			{
				return (byte)(rgba >> 16);
			}
		}
		public byte G
		{
			get
			{
				return (byte)(rgba >> 8);
			}
		}
		public byte B
		{
			get
			{
				return (byte)rgba;
			}
		}

		/// <summary>Returns the raw ARGB value of the color.</summary>
		public int ToRaw()
		{
			return (int)rgba;
		}

		/// <summary>
		/// This is a weighted root-mean-square of the channels; the weights sum to 1.0. For white,
		/// sqrt(255² × 1.0) gives 255, and for black it gives 0.
		/// </summary>
		public int Brightness
		{
			get
			{
				return (int)Math.Sqrt(
				   R * R * .241 +
				   G * G * .691 +
				   B * B * .068);
			}
		}
		#endregion

		#region Private Properties
		#region Setters
		/// <summary>
		/// Holds the packed ARGB bits. Equality, hashing and JSON all read this value directly.
		/// </summary>
		private long rgba { get; set; }
		#endregion
		#endregion
		#endregion

		#region Static Methods
		public static Color FromHexString(string hex, Color fallback)
		{
			var _Regex = new Regex(ConvertCase("", "ëz[¦´ò"));
			// A null input throws here, because Trim is called on it.
			var rgbMatch = _Regex.Match(hex.Trim());

			if (!rgbMatch.Success)
			{
				return fallback;
			}

			int r = int.Parse(rgbMatch.Groups[ConvertCase("à", "\u00935j\u007F\\¢pU_½±î")].Value);
			int g = int.Parse(rgbMatch.Groups[ConvertCase("¨", "êkà¸¦[\u001Ex")].Value);
			// The group values are parsed as decimal numbers, not as hex.
			int b = int.Parse(rgbMatch.Groups[ConvertCase("G", "")].Value);

			return Color.FromArgb(r, g, b);
		}

		public static Color FromArgbString(string hex, Color fallback)
		{
			// Only a '#' followed by exactly six characters is accepted. Anything else returns the
			// fallback without parsing.
			if (hex.Length != 7 || hex[0] != '#')
				return fallback;

			long argb = -1;

			// The six digits are parsed as hex after a prefix is prepended. The long result is
			// then truncated to int before it is unpacked.
			if (long.TryParse(ConvertCase("JU", "øS£\u001C\u001CÌo") + hex.Substring(1, hex.Length - 1), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out argb))
				return FromArgb((int)argb);

			return fallback;
		}

		/// <summary>Constructs a Color representation from an ARGB format int.</summary>
		public static Color FromArgb(int r, int g, int b)
		{
			return FromArgb(255, r, g, b);
		}

		/// <summary>Constructs a Color representation from an ARGB format int.</summary>
		public static Color FromArgb(int a, int r, int g, int b)
		{
			ValidateArgs(a, r, g, b);

			// The shifts are evaluated in int. With alpha of 128 or more the result is negative
			// and sign-extends into the long, but the byte getters still recover each component.
			return new Color
			{
				rgba = (a << 24) | (r << 16) | (g << 8) | b
			};
		}

		/// <summary>Constructs a Color representation from an ARGB format int.</summary>
		public static Color FromArgb(int alpha, Color baseColor)
		{
			return FromArgb(alpha, baseColor.R, baseColor.G, baseColor.B);
		}

		/// <summary>Constructs a Color representation from an ARGB format int.</summary>
		public static Color FromArgb(int raw)
		{
			// Unpacks by shift and mask. For example, 0x87cefa gives a=0, r=135, g=206, b=250.
			return FromArgb((raw >> 24) & 0xff, (raw >> 16) & 0xff, (raw >> 8) & 0xff, raw & 0xff);
		}

		/// <summary>Constructs a Color representation from an ARGB format uint.</summary>
		public static Color FromArgb(uint raw)
		{
			// The cast reinterprets the bits in the default unchecked context, so 0xFF000000 keeps
			// alpha 255.
			return FromArgb((int)raw);
		}

		/// <summary>
		/// Requires a seed of at least four characters. Applying it twice with the same seed
		/// restores the input, because XOR is its own inverse.
		/// </summary>
		private static string ConvertCase(string str, string seed)
		{
			char firstChar = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

			char[] characters = str.ToCharArray();

			for (int i = 0; i < characters.Length; i++)
			{
				// Because % binds tighter than ^, each character is XORed with (key + 7i) % 255.
				characters[i] = (char)(characters[i] ^ (firstChar + i * 7) % 255);
			}

			return new String(characters);
		}

		#endregion


		#region Operators
		/// <summary>
		/// Compares the packed values, so two colors are equal only when all four channels match.
		/// </summary>
		public static bool operator ==(Color a, Color b)
		{

			if (a.rgba != b.rgba)
			{
				return false;
			}

			return true;
		}

		public static bool operator !=(Color a, Color b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{

			if (!(obj is Color))
			{
				return false;
			}

			Color other = (Color)obj;

			return this == other;
		}

		public override int GetHashCode()
		{
			return rgba.GetHashCode();
		}
		#endregion



		public override string ToString()
		{
			return String.Format(ConvertCase("", "ße$ùB\u0005dôu"), A, R, G, B);
		}

		/// <summary>
		/// Alpha is left out, and R, G and B become two uppercase hex digits each. For example,
		/// 135, 206, 250 becomes 87CEFA.
		/// </summary>
		public string ToTcSharp()
		{
			return ConvertCase("B", "¨Wrî\u0088}³LÀY") + String.Format("{0:X2}{1:X2}{2:X2}", R, G, B);
		}

		public string ToTcSharp(double alpha)
		{
			// The alpha is formatted with the current culture, so its decimal separator can differ
			// between machines.
			return ConvertCase("", "\u0087ÐÐ·ËMSê") + String.Format("{0}", R) + ConvertCase(" ", "") + String.Format("{0}", G) + ConvertCase("t", "") + String.Format("{0}", B) + ConvertCase("M", "ù*\u0081»K\u008Aò¤ÙbÌÎ") + String.Format("{0}", alpha) + ConvertCase("\u001D", "È8Ö\\n>\r°,:\u0012\u0016®ô");
		}

		#region Validators
		/// <summary>
		/// Components are checked in the order r, g, b. The first value outside 0..255 throws.
		/// </summary>
		private static void ValidateArgs(int r, int g, int b)
		{
			if (r > Byte.MaxValue || r < 0)
			{
				throw MakeArgumentException(r, ConvertCase("GY'", "d×\u008Cl\u0003X÷"));
			}

			if (g > Byte.MaxValue || g < 0)
			{
				throw MakeArgumentException(g, ConvertCase("b~v\u007FO", ""));
			}

			if (b > Byte.MaxValue || b < 0)
			{
				throw MakeArgumentException(b, ConvertCase("FGG\\", "Ë9h¶Ò%\tmÅÃ\u0018yéâÚ"));
			}
		}

		/// <summary>
		/// The message is formatted with the offending value as {0} and the argument name as {1}.
		/// </summary>
		static ArgumentException MakeArgumentException(int value, string argumentName)
		{
			return new ArgumentException(String.Format(ConvertCase("m*h\"AM\u001D\u0008¢çÿã¾Ä\u008CÅÛ\u00AD¡«", "h\u0010/¢4\u0081") + ConvertCase("ã¼°´ª\u0083Í\u0092\u0094q*6c.[\n\u001A\u001Be2a*yE\u001F\u001B\u0015ôäë¶ÿÁ\u008BÕË¥¦º°®Ã\u0085\u0083Øev{tp\u0003^^\u0018\u000Ff,:?", "&O\u009C±F") + ConvertCase("n99\u0010\u0019Q\u000C\u0017çã´ôÐ\u0089ÕÆË¤\u00A0ó®\u008EÈÝÃÈ+", ""), value, argumentName));
		}

		/// <summary>
		/// Alpha is checked before the colour channels.
		/// </summary>
		private static void ValidateArgs(int alpha, int r, int g, int b)
		{
			if (alpha > Byte.MaxValue || alpha < 0)
			{
				throw MakeArgumentException(alpha, ConvertCase(",8+\n\u0008", ""));
			}

			ValidateArgs(r, g, b);
		}
		#endregion

		#region Static Colors
		public static readonly Color Transparent = Color.FromArgb(0, 255, 255, 255);
		public static readonly Color White = Color.FromArgb(255, 255, 255, 255);
		public static readonly Color Black = Color.FromArgb(255, 0, 0, 0);
		public static readonly Color LightGrey = Color.FromArgb(255, 211, 211, 211);
		/// <summary>
		/// The hex literal has no alpha byte, so it unpacks with alpha 0. The outer call then sets
		/// alpha to 255.
		/// </summary>
		public static readonly Color LightSkyBlue = Color.FromArgb(255, FromArgb(0x87cefa));
		public static readonly Color LimeGreen = Color.FromArgb(255, FromArgb(0x32cd32));
		public static readonly Color DarkYellow = Color.FromArgb(255, 255, 255, 0);
		public static readonly Color Blue = Color.FromArgb(255, 0, 0, 255);
		public static readonly Color LightRed = Color.FromArgb(255, 255, 0, 0);
		public static readonly Color DarkModePurple = Color.FromArgb(255, 255, 0, 255);
		#endregion

		#region Types
		/// <summary>
		/// Round-trips a Color as a JSON object with one property holding the packed value.
		/// </summary>
		public class JsonColorConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(Color).IsAssignableFrom(objectType);
			}

			/// <summary>
			/// Loads the whole object and copies that property's long value straight into the
			/// packed field. Validation is bypassed.
			/// </summary>
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				var data = JObject.Load(reader);

				return new Color()
				{
					rgba = data[ConvertCase("è¤\u00A0¦¿", "\u0080ûgÚ\u0086]ÈÛÀðF¡}C")].Value<long>()
				};
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				Color a = (Color)value;

				writer.WriteStartObject();

				writer.WritePropertyName(ConvertCase("|PTJ#", ""));
				serializer.Serialize(writer, a.rgba);

				writer.WriteEndObject();
			}

			/// <summary>
			/// Uses the same algorithm as the outer ConvertCase.
			/// </summary>
			private static string ConvertCase(string str, string seed)
			{
				char firstChar = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

				char[] characters = str.ToCharArray();

				for (int i = 0; i < characters.Length; i++)
				{
					characters[i] = (char)(characters[i] ^ (firstChar + i * 7) % 255);
				}

				return new String(characters);
			}
		}
		#endregion
	}
}
