/*
 * Serves embedded resources and local files to a UI host. GetPage joins the text of a shared
 * resource with a page resource, ExtractResources copies one group of embedded resources to disk,
 * and TryOpenUri turns a URI into a stream and a content type. The URI host picks the source: an
 * embedded resource named from a host prefix and the path, a file on disk, or a numbered item from
 * a helper. Every literal name passes through Decode at run time, and failures are logged through
 * Log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Xwt;

// ReSharper disable once CheckNamespace
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public static class Candy
	{
		public static string GetPage(string pageName)
		{
			// The shared resource text comes first, and a missing page resource adds an empty
			// string, so the result is never null.
			return ReadResourceText(Decode("`hcr0F_@", "+G«ã¼Ï?\u000C")) + ReadResourceText(Decode("", "3:nÕ¹Ï2ä\u0004") + pageName + Decode("Ü\u009Ar{", "!ÅÉBN"));
		}

		public static void ExtractResources(string targetDirectory)
		{
			var resourcePrefix = Decode("§\u0092gKbvwK\u0002w_2#;9-J%\u001D\råôËñõ×ÅÃêÚµ¢¡©\u0081\u008C\u0083Ù\u0097kls~Q\u0007", "");
			var assembly = typeof(Candy).Assembly;
			foreach (var res in assembly.GetManifestResourceNames())
			{
				if (res.StartsWith(resourcePrefix))
				{
					// The file name is whatever follows the prefix, so folders show up as dotted
					// names and every file goes straight into targetDirectory; FileMode.Create
					// overwrites any existing file.
					var filename = res.Substring(resourcePrefix.Length);
					using (var s = assembly.GetManifestResourceStream(res))
					using (var fs = new FileStream(Path.Combine(targetDirectory, filename), FileMode.Create))
					{
						s.CopyTo(fs);
					}
				}
			}
		}

		/// <summary>
		/// A missing resource is logged and gives an empty string instead of throwing.
		/// </summary>
		private static string ReadResourceText(string name)
		{
			string resourceName = Decode("àÓ§\u008B¢¶·\u008BÂ·\u009Fqbdxn\u000Bb\\N$;\n24\u0010\u0004\0+åôáàîÀÏÂ\u0096", "Ûfä\u008D\u001DnO") + name;
			using (var s = typeof(Candy).Assembly.GetManifestResourceStream(resourceName))
			{
				if (s == null)
				{
					Log._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("hTU//5x+\tM\u0018\u0014ãí°åûÖÃÆÈ¢\u00ADï", "íÞ6+UÒu\"©ãû") + resourceName));
					return "";
				}

				using (var r = new StreamReader(s))
				{
					return r.ReadToEnd();
				}
			}
		}

		public static bool TryOpenUri(Uri uri, out Stream stream, out string contentType)
		{
			try
			{
				var result = TryOpenUriCore(uri, out stream, out contentType);
				// One specific URI is left out of the failure log; any other URI that fails to
				// resolve is logged.
				if (!result && uri.ToString() != Decode("îàáùÑÄÐÔ\u0085éâ¤¿\u0084Æ\u0087\u0092\u009C)a{xCEU\u0018R*/26\u0004F\u001F\u0004\u0012ôîàíÉÂÝ", "ª?WFy)d"))
				{
					Log._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("", "\u001C×¸.¨\u001B") + $"{uri}"));
				}

				return result;
			}
			catch (Exception ex)
			{
				// Any exception during resolution, such as a malformed id path, is logged and
				// becomes a false result with both outputs null.
				Log._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("\u009A\u009E\u008E\u0091\u008Bwc~v?R_MR,.p#1E\u000B\u0016\u000E¡ÿêô½ÖÎÁÖµµ\u00AD°ü\u0090\u009E\u0083\u009Daj.N", "/û#\u0091åæÜ®2\u008C#Ã") + $"{uri}" + Decode("h\u0006c", "D¾u¼Ã") + $"{ex}"));
				stream = null;
				contentType = null;
				return false;
			}
		}

		private static bool TryOpenUriCore(Uri uri, out Stream stream, out string contentType)
		{
			stream = null;
			contentType = null;
			if (uri.Scheme != Decode("", "°ÆÜ\u0098û¨"))
			{
				return false;
			}

			var resourcePrefix = Decode("", "");
			if (uri.Host == Decode("", "\u00849*wß"))
			{
				resourcePrefix += Decode("@\"\u0019ïéþõúôÈÇÔ·»³²\u00AD", "k\u008D\u00A0ÔðVõVj");
			}
			else if (uri.Host == Decode("ïÂË", "U¼3Z\u001F\u009Cf\u0010ðmû\u00077D9}[Ã>"))
			{
				resourcePrefix += Decode("", "ùn\u0099Ñu\u0014¬LW¤¿");
			}
			else if (uri.Host == Decode("T.<*%", ""))
			{
				resourcePrefix += Decode("I \u001A\u0008æùÔüöÒÂÆé§º¿¢¬\u0086\u0089\u0080", "µ-Õ®\\L\u001Bâõ_\nèc");
			}
			else if (uri.Host == Decode("EC]]", "O¶³i\u0093{ÃË"))
			{
				// The path without its leading slash, URL-decoded, is used as the file path; the
				// caller owns and must dispose the opened FileStream.
				var fileName = uri.AbsolutePath.Substring(1);
				fileName = System.Net.WebUtility.UrlDecode(fileName);
				if (File.Exists(fileName))
				{
					contentType = WelreLio.___xx_x_x_x_x__xx____x__.____x_x__xxx__x_x_xxxx_x._x__xxx_xxx__x____x_x(fileName);
					stream = new FileStream(fileName, FileMode.Open);
					return true;
				}

				return false;
			}
			else if (uri.Host == Decode("Û¿£µ¶\u008B\u008A", "\u0011%ö\u0092B"))
			{
				// The id is the first path segment: for "/42/x" the next slash is at index 3, so
				// Substring(1, 2) gives "42"; a path with no second slash or a non-numeric segment
				// throws, and TryOpenUri catches it.
				var idxSeparator = uri.AbsolutePath.IndexOf('/', 1);
				var id = int.Parse(uri.AbsolutePath.Substring(1, idxSeparator - 1));
				stream = __x_xxxx___x_x_xxxx___._xxx__x__x_xx__xxx_x(id);
				contentType = __x_xxxx___x_x_xxxx___.__x_xxx__xx_x_xxxxx_xx(id);
				return true;
			}
			else
			{
				return false;
			}

			// Only the three prefix branches reach this line; slashes become dots to match
			// manifest resource names, so "/css/a.css" appends ".css.a.css".
			resourcePrefix += uri.AbsolutePath.Replace('/', '.');

			stream = typeof(Candy).Assembly.GetManifestResourceStream(resourcePrefix);
			if (stream != null)
			{
				contentType = WelreLio.___xx_x_x_x_x__xx____x__.____x_x__xxx__x_x_xxxx_x._x__xxx_xxx__x____x_x(resourcePrefix);
				return true;
			}

			return false;
		}

		/// <summary>
		/// XORs each character with a mask built from the first four key characters: c is their sum
		/// cast to char, and character i uses (c + 7i) % 255, since % binds tighter than ^. With c
		/// = 300, index 0 uses 45 and index 1 uses 52. Applying it twice with the same key gives
		/// back the text.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] buffer = text.ToCharArray();
			for (int i = 0; i < buffer.Length; i++)
			{
				buffer[i] = (char)((int)buffer[i] ^ (c + i * 7) % 255);
			}

			return new string(buffer);
		}

		/// <summary>
		/// Static initializers run before any member of the class is first used, so Log is ready
		/// for every call above.
		/// </summary>
		private static readonly ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷¥\u008A\u008C\u0090\u0098`nvNEE|PO,?#;:.\u0008\u0018\u000Bçû", "Áî´\u0004T\u0082Uiç"));
	}
}
