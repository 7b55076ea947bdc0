/*
 * Static checks that sort files, content types, URLs and archive entries into categories. Three
 * extension sets are decoded once. IsMediaFile, IsMarkupFile and IsImageFile each need the file to
 * exist and compare its lowercased extension, without the dot, against one set. DetectZipHijack
 * combines an entry's kind, its extension, two caller callbacks and those disk checks into a
 * ZipHijackResult; the first matching rule wins, so reordering the rules changes results.
 * BuildAddress and ParsePort turn a URL into an address string. HasKnownContentTypeAsync fetches a
 * response and classifies its content type with GetContentCategory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Core;
using System.Linq;
using SharedCS = WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxx_xxx_____xx_xx_x_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio.Core
{
	/// <summary>
	/// Helper static class to inspect files
	/// </summary>
	public static class FileInspector
	{
		public static readonly string Label    = Decode("\u009D\u0095wocv~J\u0017\u001B\u0014,&$2-J\u0005\u001E\u001Bæíü¹îÔÂÜ×¥µà²µ\u0085", "");
		/// <summary>
		/// HashSet uses its default case-sensitive comparer here, so lookups depend on callers
		/// lowercasing extensions and stripping the dot first.
		/// </summary>
		private static readonly HashSet<string> markupExtensions  = new() { Decode("ÝÁß", "ÈNÝ°¿¦ó\u0084m\u0002Zy\u0019]"), Decode("~hMG", "") };
		private static readonly HashSet<string> imageExtensions  = new() { Decode("'5", "qnümf×É!\tÓÐ"), Decode("þéì", "{°°\u00AD\u0014`q\r·") };
		private static readonly HashSet<string> mediaExtensions = new() { Decode("õÐÆ", "k\u0004n¿\u001E¬µÄÈ8A"), Decode("\u001D\u0008îæ", "în\u0011\u0007\u00AD"), Decode("O5-", ""), Decode("Ï¢«", "7ô5^.I") };

		/// <summary>
		/// Each member has an explicit number, so casting or storing a value gives the same member
		/// even if members are reordered.
		/// </summary>
		public enum ZipHijackResult
		{
			Unsafe = 0,
			Other = 1,
			PolyglotImage = 2,
			Suspicious = 3,
			ArchiveExecutable = 4,
			ImageExecutable = 5,
			DocumentExecutable = 6,
			Expected = 7,
			Safe = 8,
			MarkupExecutable = 9,
			Missing = 10,
		}

		/// <summary>
		/// Returns false for a missing file, a path with no extension, or a bare dot. Otherwise
		/// '.ABC' is looked up as 'abc', lowercased in the current culture.
		/// </summary>
		public static bool IsMediaFile(string path)
		{
			if (!File.Exists(path))
				return false;

			var extension = Path.GetExtension(path);

			if (extension.Length > 1)
			{
				extension
					= extension
					.Substring(1)
					.ToLower();

				return mediaExtensions
					.Contains(extension);
			}

			return false;
		}

		private static string Decode(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();

			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}

			return new string(chars);
		}

		public static bool IsMarkupFile(string path)
		{
			if (!File.Exists(path))
				return false;

			var extension 
                = Path.GetExtension(path);

			if (extension.Length > 1)
			{
				extension
					= extension
					.Substring(1)
					.ToLower();

				return markupExtensions
					.Contains(extension);
			}

			return false;
		}

		public static bool IsImageFile(string path)
		{
			if (!File.Exists(path))
				return false;

			var extension 
                = Path.GetExtension(path);

			if (extension.Length > 1)
			{
				extension
					= extension
					.Substring(1)
					.ToLower();

				return imageExtensions
					.Contains(extension);
			}

			return false;
		}

		/// <summary>
		/// Checks only the name's suffix, ignoring case, and does not look at the disk.
		/// </summary>
		public static bool IsOfficeDocument(string name) 
            => name.EndsWith(
				  Decode("t\u0011\u000c\t", "ì!\u008b" + "ÀÔé"+ "\u00a0\u0006")
				, StringComparison.InvariantCultureIgnoreCase);

		/// <summary>
		/// The type string comes from an external helper and is compared to three decoded values
		/// with ordinal equality.
		/// </summary>
		public static bool IsArchiveType(string name)
		{
			var type = ____xxxxxx_x__xx________._xx__xxx__x___x____xx_x(name);

			return type == Decode("\nêçô÷±ÅÂÙ", "") 
				|| type == Decode("", "=$èH\u000BÎêñ\u0095")
				|| type == Decode("JU4<:x?\u0001", "<7Òì.G±Ç¢ä");
		}

		/// <summary>
		/// Lowercases in the current culture and returns true if the name ends with any of six
		/// decoded suffixes.
		/// </summary>
		public static bool HasScriptExtension(string name)
		{
			var lowered = name.ToLower();

			if (lowered.EndsWith(Decode("w\u0002\n\u001E", "")) || 
				lowered.EndsWith(Decode("\tI\\Z", "\b\u0003")) || 
				lowered.EndsWith(Decode("\u000CY^P", "B!÷ÆÓº\u0082")) || 
				lowered.EndsWith(Decode("Ã\u009E\u008Bfm", "\rÌÀS\u0097")) || 
				lowered.EndsWith(Decode("¬ãàð", "¦\u009CwÇø|Ü$_Ï!\u009B^p")) || 
				lowered.EndsWith(Decode("¿ëéÁ", "ë\u0094ÔµÙï" + "ÍÚ\\å·q")))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The checks have no else branches, so when several match, the last one decides the
		/// category. Returns null when nothing matches. contentType must not be null.
		/// </summary>
		public static string GetContentCategory(string contentType)
		{
			string category = null;

			if (contentType.Contains(Decode("½ðÑûÔé¨ÉMâä|£Ý" + "§잚¦", "+¥BÝÀu")))
                  category = Decode("½ðÑÏ", "×z\u0015,&\u008a<");

			if (contentType.Contains(Decode("", "êÌ¬x®Ì\u0003\u0088\")Úü")))
                  category = Decode("Põâô", "\u00886Ëó\u00A0§þ,");

			if (contentType.Contains(Decode("âÿøÇÂ\u0081ÒÕ¥", "Á®È\u0017\u0081ÒÕ¥ÊÜÉK\u0082ãl¼£ìÇ\u0005Ø¬ð")))
                  category = Decode("\rMX^", "BW\u0080\tîq");

			if (contentType.Contains(Decode("9:?\u0002\t\\\u0018ìø", "Á?\u00A0®7R£Í\u0082\u0085|ß")))
                  category = Decode("b17\u0011", "c\u0002D¢\u0095Ï\u00A0Ì");

            if (contentType.Contains(Decode("%>;\u0006\r@\u0005\u000Bã\u00A0êôÌ", 
											"öéüçýý\u000eÜæè»\u00d6" + "\u00e3" + "Ôäüñ\u0085÷ë\u00a0on\"<B\u007fv\u0080\u0007Þö78}ã´Åª\u009b\u00a0¹Ò")))
                  category = Decode("Ù\u008Dpj", "\u0093ç\u001C`ÊAï");

			return category;
		}

		/// <summary>
		/// Returns null when the helper finds no host or when the scheme matches none of the three
		/// decoded values. ParsePort gives 0 when no port is found. The third branch does not use
		/// the port.
		/// </summary>
		public static string BuildAddress(string url)
		{
			string address = null;

			string host = SharedCS._x___x_xx__xx_x_xxxx_xx_(url, out string scheme);
			int port = ParsePort(url);

			if (host is { })
			{
				if (scheme == Decode("×ÚÉ·¿ÿºº", "$ÕEoÔ=oL\n«²\u008D®è\u009B["))
				{
					address = Decode("", "") + host + Decode("\u0085²¼®¤©Ù", "\u007FòMú¿«J9G\u0010d¯îG") + port.ToString() + Decode("¦¨éäüÉÎÐÖ²£«§áÄÚÖÆ<(gsnBGT\u0006", "\u001EALÕ6Ä§Ï");
				}
				else if (scheme == Decode("", "ÕûA£\u0013N\u008B"))
				{
					address = Decode("", "NºöÌO»\t") + host + Decode("\u0012GO#;$j", "\u0093d¿u_\u0003\u0093@&î\u008Dïb@áIs") + port.ToString() + Decode("\u0087\u0087ÈÇÝ®¯³·\u00AD\u0082\u0088\u0086Æ$:6&#\tDRI#$5i", "ûí<z\rÝåå");
				}
				else if (scheme == Decode("", "Ç<´\u0005©ë\u0010müô"))
				{
					address = Decode("ä¶\u0080\u009F\u0095\u0096f*bj|\u001B\n\\O69#mqJ\u001C\u001F\u001Bøíý¸ëÍÆ×Öî¤¡¸ó\u0095\u0083\u0095\u009Do(", "Ç9in÷ï") + host + Decode("", "ã&qô/C");
				}
			}

			return address;
		}

		/// <summary>
		/// Skips two chars past the found marker, the marker's length, and parses everything after
		/// it as an int. A remainder of '8080' gives 8080, but '8080/x' fails TryParse, so the
		/// result is 0.
		/// </summary>
		private static int ParsePort(string url)
		{
			var port = 0;
			var index = url.IndexOf(
				Decode("\u00c1\u0081", "ë'WK\n\u001A"),
				StringComparison.InvariantCultureIgnoreCase);

			if (index == -1)
				return port;

			index += 2;

			int.TryParse(
				url.Substring(index),
				out port);

			return port;
		}

		/// <summary>
		/// A null response counts as unknown. The response is closed before its content type is
		/// classified, so the classification uses only the value already read.
		/// </summary>
		public static async Task<bool> HasKnownContentTypeAsync(string url, int timeout)
		{
			var response 
				= await SharedCS.___x_xx__xx_x_xxxx__xx_x(url, timeout);

			if (response is null)
				return false;

			var contentType = response.ContentType;
			response.Close();

			if (GetContentCategory(contentType) is not null)
				return true;

			return false;
		}

		/// <summary>
		/// Detects zip hijacks: archive entries whose names disguise their real type.
		/// </summary>
		public static ZipHijackResult DetectZipHijack(
			_xx_x__xxx_xx_xx_xxx__ entry,
			                  bool inspectEntry,
			                  bool allowArchive,
			   Func<string, bool>  isImageExtension,
			   Func<string, bool>  isDocumentExtension
		)
		{
			// The extension is lowercased with the invariant culture and its dot removed. The
			// callbacks run only when some extension remains.
			var extension = Path.GetExtension(entry._xx___x_x__xx__x_x_____x).ToLowerInvariant();

			if (extension.Length > 1)
				extension = extension[1..];

			var hasArchiveExtension = extension == Decode("ïÂË", "4Ê3m5\"\u0092");
			var hasImageExtension = extension.Length > 0 && isImageExtension(extension);
			var hasDocumentExtension = extension.Length > 0 && isDocumentExtension(extension);
			var hasExpectedExtension = extension == __x_xxx____x_xx_x_x__x_x._x__xxxxx___x_xx_x_x_x__.Substring(1);

			// Entries of this one kind, when the external predicate holds, are settled here. With
			// inspectEntry, the tests run in order: document extension, image extension, office
			// suffix, archive type (not on Windows), then explicit unsafety, and Other is the
			// fallback. Without inspectEntry the result is Unsafe.
			if (entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x_x__x__xxxxxxx_xx_
					&& ____xxxxxx_x__xx________._xx_xxx_xxx___xx____x_(entry.___x_xxxx__xxx___x__xxx))
			{
				if (inspectEntry)
				{
					if (hasDocumentExtension)
						return ZipHijackResult.DocumentExecutable;

					if (hasImageExtension)
						return ZipHijackResult.ImageExecutable;

                    if (IsOfficeDocument(entry.___x_xxxx__xxx___x__xxx))
						return ZipHijackResult.Suspicious;

                    if (!__xxx_xxx___x_x_____xxx_.IsWindows && IsArchiveType(entry.___x_xxxx__xxx___x__xxx))
						return ZipHijackResult.ArchiveExecutable;

                    if(IsExplicitlyUnsafe(entry.___x_xxxx__xxx___x__xxx))
						return ZipHijackResult.Unsafe;

                    return ZipHijackResult.Other;
				}

				return ZipHijackResult.Unsafe;
			}

			var isExecutableKind = entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x____x_xxxxxxxxx____xxx
                                || entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x_xxx___x__xxxxx______
                                || entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x.____xx__x__x___x__xxx__x
                                || entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x__x_xxx__x_xx__xx__x__
					            || entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x_x_x__xx___xx___x___x_
								|| entry._xxxx_x_xx_xx___x_xxx == _x__xxxx_xx__xx_xxx_x_x._x___x__xxx_x__x__xx__x_;

			// An executable-kind entry whose path is absent on disk returns Missing before any
			// extension rule is tried.
			if (isExecutableKind && !File.Exists(entry._xx___x_x__xx__x_x_____x))
				return ZipHijackResult.Missing;

			// Using & on two bools that are already computed gives the same result as &&.
			if (isExecutableKind & hasArchiveExtension)
			{
				if (!allowArchive)
					return ZipHijackResult.Unsafe;

                return ZipHijackResult.Suspicious;
			}

			if (isExecutableKind & hasDocumentExtension)
			{
				return ZipHijackResult.DocumentExecutable;
			}

			if (isExecutableKind & hasImageExtension)
			{
				return ZipHijackResult.ImageExecutable;
			}

			// This rule and the next read the file system through the entry's path, unlike the
			// extension flags above.
			if (isExecutableKind && IsImageFile(entry._xx___x_x__xx__x_x_____x))
			{
				return ZipHijackResult.PolyglotImage;
			}

			// Any media file reaches this branch, whatever its kind. It returns Other unless it is
			// also a markup file.
			if ((isExecutableKind && IsMarkupFile(entry._xx___x_x__xx__x_x_____x))
					|| IsMediaFile(entry._xx___x_x__xx__x_x_____x))
			{
				if(IsMarkupFile(entry._xx___x_x__xx__x_x_____x))
                {
					return ZipHijackResult.MarkupExecutable;
                }
				
                return ZipHijackResult.Other;
            }

			if(isExecutableKind & hasExpectedExtension)
            {
				return ZipHijackResult.Expected;
			}

			// Entries that match no earlier rule, including non-executable kinds without a media
			// extension, return Unsafe.
			return ZipHijackResult.Unsafe;
		}

		public static bool IsExplicitlyUnsafe(string name)
		{
			return false;
		}
	}
}
