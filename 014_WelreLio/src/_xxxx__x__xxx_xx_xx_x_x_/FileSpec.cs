/*
 * Pairs a kind value with a relative path, and offers predefined instances whose paths are decoded
 * once during static initialization. CreatePrimary and CreateSecondary build a path from parts
 * with Path.Combine; when combining throws, they log the error and fall back to Empty. IsEmpty
 * tells a failed or default instance from a real one by its null path, and IsResolved is a public
 * field left for callers to set.
 */
using System;
using System.IO;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public struct FileSpec
	{
		/// <summary>
		/// Because this is a public field on a struct, a change made through a copy does not reach
		/// the original.
		/// </summary>
		public bool IsResolved;

		static readonly ILogger Logger =
			_xx_x_x__xxx____x_x__.GetLogger(Decode("ÙüþàÛÑÞÐë\u008F¼¨\u0084Æ¦\u009B\u009CbiA\u007FP]JEI", ""));

		/// <summary>
		/// default leaves RelativePath null, so IsEmpty is true and Kind holds its type's default.
		/// </summary>
		public static readonly FileSpec Empty = default;

		/// <summary>
		/// Each predefined instance uses the same kind member, which differs from the ones the two
		/// factories pass, and starts with IsResolved false.
		/// </summary>
		public static readonly FileSpec LocalRepository = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("°\u0083\u0097»sifx3gD@\\n\u0015+&3\u0016\u0018\u0012\u001D\u000C¨Ä÷ôÌÚ\u009Eãß¢â£´\u0086", "´,õ\u000EV\u0094`ô"));
		public static readonly FileSpec Images = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("JMIqH !!x\u001E\u000B\u0019\u0017WÒâýúéÑÉÔË\u0091\u008F®»µ\u0091Ç½\u0096\u0097j#duE", "ÁRGÂÑ,Úêâ\u0016\u008E,Z"));
		public static readonly FileSpec ImportExport = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("", "À(¼;ÛëYü\u0093"));
		public static readonly FileSpec Templates = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("åÐÚ\u0084¿µ²\u008CÇ³\u0098\u008Cc#F~QFEE] ?}\u0013\u0002\u0007\u0001\u0005SÑùþ·ÐÉÉ", "!K¥\u009F¯*ú\u0092ú"));
		public static readonly FileSpec Users = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("\u00061\u0005%\u001C\u0014\u0015í¤Ò÷íÃ\u0083æÞ±¦¥¥½\u0080\u009FÝ³af~d0cC_^$:a&3\u0003", ""));
		public static readonly FileSpec Notes = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("", "±\u0093_M¦"));

		public static readonly FileSpec DocumentConversion = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("x[_\u0003:.?3J(\u001D\u000Bå©ÜðïÌßÃÛÚµã\u009D¸\u008D\u0087\u0083Ù®jlw~JF\\S[7b#4\u0006", ""));
		public static readonly FileSpec PdfConversion = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("", ""));
		public static readonly FileSpec
			ChatMessages = new FileSpec(
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
				Decode("gR$\n=74\nE1\u0016òâ\u00A0ÇùÐÅÄÊÜ£¾ú\u0092\u0081\u0086\u009E\u0084ÐNlgUM]UD\u00105\"4", ""));
		public static readonly FileSpec OtherImages = new FileSpec(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx.___xx_x_x_x_xxxxx_xx_x,
			Decode("", "\u008CA\u00A0[-Êf\u0014\tü"));

		/// <summary>
		/// Private, so instances come only from the predefined fields, the factories or a zeroed
		/// default.
		/// </summary>
		private FileSpec(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx kind, string value)
		{
			Kind = kind;
			RelativePath = value;
			IsResolved = false;
		}

		public static FileSpec CreatePrimary(params string[] parts)
		{
			return Create(
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx
					.__xx_x_x_x_xxx_x_x_xxx_, parts);
		}

		public static FileSpec CreateSecondary(params string[] parts)
		{
			return Create(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_
				._xx__x_xx__x_xx__xxxxx._xxxx_xx_xx____x__x_x_xx, parts);
		}

		public bool IsEmpty => RelativePath == null;

		public WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx	Kind { get; }

		public string RelativePath { get; }

		/// <summary>
		/// The same transform as the other Decode copies: each character at index i is XORed with
		/// (sum of the first four key chars + 7i) % 255, so only its low eight bits change.
		/// </summary>
		static string Decode(string text, string key)
		{
			char xorKey = (char) (key[0] + key[1] +
			                     key[2] + key[3]);
			char[] decryptedChars = text.ToCharArray();
			for (int i = 0; i < decryptedChars.Length; i++)
			{
				decryptedChars[i] = (char) (decryptedChars[i] ^ (xorKey + i * 7) % 255);
			}

			return new string(decryptedChars);
		}

		static FileSpec Create(
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xx__x_xx__x_xx__xxxxx
				kind,
			string[] parts)
		{
			// Path.Combine joins parts with the platform separator, so "a" and "b" give "a/b" on
			// Unix, and a rooted later part discards the parts before it.
			try
			{
				string text = Path.Combine(parts);

				return new FileSpec(kind, text);
			}
			catch (ArgumentException ex)
			{
				// A null element also lands here, since ArgumentNullException derives from
				// ArgumentException. The message joins the parts with a decoded separator and
				// appends the exception text.
				Logger.
					_____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x
						._____x__xxx_xx_xxxx_xx__(
							Decode("¼ykjfiMD\\\u0019#&;24\u0017J\u0017\u0017\r¦¥³", "£6À_\u0011P\u0017ãæ") +
							string.Join(Decode("Þ-((", ""), parts) +
							Decode("þÉÝÎ", "") +
							string.Format("{0}", ex), Array.Empty<object>()), 64);

				return Empty;
			}
		}
	}
}
