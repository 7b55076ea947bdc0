/*
 * Rewrites the ids inside note links in a file so that they point to their mapped replacements.
 * ConvertFile reads the file and passes the text through ConvertLinks. For Markdown notes it then
 * also runs ReplaceMatchedIds, and it writes the file back only when the text changed.
 * ConvertLinks scans from a format-specific start marker to the end marker and splits the link on
 * '/'. It remaps the id in one- or two-part links, and remaps four-part links only when their
 * second part equals oldId. The markers, log text and id pattern come from Decode when the type
 * initializes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._xxx_____xx_x_x_xx__x
{
	public static class LinkConversion
	{
		private static readonly __x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger _logger =
			__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("¨lnPkAN@\u001B\u007F,84v\u0011\t\u0019\u0011/ðèþññ×ÁÒÎ¨§¡\u009A²\u0083\u0082\u0091", ""));

		public static void ConvertFile(Guid oldId,
			Guid newId,
			WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper converter,
			string path,
			WelreLio.Core.Model.NoteFormat format)
		{
			// A missing path is skipped without an exception and without a write.
			if (File.Exists(path))
			{
				var original = File.ReadAllText(path);

				var converted = ConvertLinks(original, converter,
					oldId, newId, format);

				if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
				{
					// The Markdown pass runs after link conversion and rewrites every IdRegex
					// match in the whole text, not only the matches inside link markers.
					converted = ReplaceMatchedIds(converted, converter);
				}

				// Skipping an unchanged write leaves the file, and its last-write time, as it was.
				if (!original.Equals(converted))
				{
					File.WriteAllText(path, converted);
				}
			}
		}

		/// <summary>
		/// Copies the text between matches and substitutes group 1 of each match with the mapped id
		/// in Guid.ToString() form. Guid.Parse throws a FormatException if a captured group is not
		/// a GUID.
		/// </summary>
		public static string ReplaceMatchedIds(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper converter)
		{
			var result = new StringBuilder();
			var matches = IdRegex.Matches(text);
			var position = 0;

			foreach (Match match in matches)
			{
				// The copy length runs from the current position to the start of the captured id.
				var length =
					match.Groups[1]
						.Index - position;
				result.Append(text.Substring(position, length));

				var originalId = Guid.Parse(match
					.Groups[1].Value);
				var convertedId = converter._x__x_xxxx_x__x_x__xxxxx(originalId);
				var convertedText = convertedId.ToString();
				result.Append(convertedText);

				position += length + convertedText.Length;
			}

			// Whatever lies after the final position is appended unchanged.
			result.Append(text.Substring(position));

			return result.ToString();
		}

		public static string ConvertLinks(string text,
			WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper converter, Guid oldId,
			Guid newId, WelreLio.Core.Model.NoteFormat format)
		{
			var result = new StringBuilder();
			var position = 0;

			// Any format other than MarkdownText uses the plain markers.
			var startMarker = format == WelreLio.Core.Model.NoteFormat.MarkdownText
				? MarkdownLinkStart
				: PlainLinkStart;

			var endMarker = format == WelreLio.Core.Model.NoteFormat.MarkdownText
				? MarkdownLinkEnd
				: PlainLinkEnd;

			while (true)
			{
				var start = text.IndexOf(startMarker, position,
					StringComparison.InvariantCultureIgnoreCase);

				if (start == -1)
				{
					// Append anything left over and finish
					result.Append(text.Substring(position));
					break;
				}

				// The start marker and the text before it are copied as they are, and only the
				// link body is rewritten.
				start += startMarker.Length;
				result.Append(text.Substring(position, start - position));

				var end = text.IndexOf(endMarker, start,
					StringComparison.InvariantCultureIgnoreCase);

				// The body excludes the end marker, which is copied on the next iteration as
				// leading text, because position is set to end.
				var link = text.Substring(start, end - start);

				// For example, "x/y" gives two parts and "w/x/y/z" gives four. Three parts, or
				// five or more, fall through to the else branch and are copied unchanged.
				var parts = link.Split('/');

				if (parts.Length <= 2)
				{
					try
					{
						var id = __x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._______x_x_x__x_xx_xx_x_(parts[0]);

						var convertedText =
							__x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._xxxx___xxx___x_xxxx__x_(converter._x__x_xxxx_x__x_x__xxxxx(id));

						parts[0] = convertedText;
					}
					catch (Exception)
					{
						// parts[0] is assigned only after parsing and mapping both succeed, so on
						// failure the original text is kept and logged.
						_logger.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("XDE__%h;9}\u0014\n\0\nå§ÉÀÕç\u008AØÖÌ¯©±û\u008D\u008FÐ\u0099\u0091rhg!\u0002R\0J\u001Ehl'2\u0008\u001BO\u001A\u0014êà²îÉËÂ\u0095Ò¬¾ñººÆ\u0080\u009B\u009Fjlx}{","" ), link));
					}

					result.Append(parts[0]);

					if (parts.Length == 2)
					{
						result.Append(Decode("\u0012", "") +
						                            parts[1]);
					}
				}
				else if (parts.Length == 4)
				{
					// If parsing parts[2] throws, parts[1] has already been replaced by newId and
					// stays replaced.
					try
					{
						if (__x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._______x_x_x__x_xx_xx_x_(parts[1]) == oldId)
						{
							parts[1] =
								__x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._xxxx___xxx___x_xxxx__x_(newId);

							var id = __x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._______x_x_x__x_xx_xx_x_(parts[2]);
							var convertedText =
								__x___x___xx__x_x_xxxxx.__x_xx_x_x_x_xx_x_xx__xx._xxxx___xxx___x_xxxx__x_(converter._x__x_xxxx_x__x_x__xxxxx(id));

							parts[2] = convertedText;
						}
					}
					catch (Exception)
					{
						_logger.__xxxx__x__xxxxx__xxx(__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("mSP,\"*u(\u000CJ\u0001\u0019\rõè´Ü÷àô\u0097×«¿º¾\u0084È\u0080\u0090Ýkcg\u007FR\u0012\u000FM\r9k\u007Fy\u0014\u000F\u0007\u0006\\ïãÿó¿ÑÄØ×â§¿£þ\u0087\u0089Ó\u0097mmyqw@H","" ), link));
					}

					result.Append(parts[0]);

					for (var i = 1;
					     i < 4;
					     i++)
					{
						// Rejoins parts 1 to 3, each prefixed with the decoded separator, after
						// parts[0].
						result.Append(Decode("º", "1ÛH@:±îc") + parts[i]);
					}
				}
				else
				{
					result.Append(link);
				}

				position = end;
			}

			return result.ToString();
		}

		/// <summary>
		/// Sums the first four seed characters into a key, then XORs each character with (key +
		/// 7*i) % 255. For example, with a key of 300 at i = 3, the mask is 321 % 255 = 66.
		/// Applying the same seed twice restores the input.
		/// </summary>
		private static string Decode(string value, string seed)
		{
		    var key = (char)(seed[0] + seed[1] + seed[2] +
					 seed[3]);

			var inputChars = value.ToCharArray();

			for (var i = 0; i < inputChars.Length; i++)
			{
				inputChars[i] = (char)(inputChars[i] ^ ((key + (i * 7)) % 255));
			}

			return new string(inputChars);
		}

		private static readonly string PlainLinkStart = Decode("", " àÚù¼±u") +
		                                                         _x____xxx_______x_xx_x__._x__xxxx_xx_xxx_xx_x_x_;

		private static readonly string MarkdownLinkStart = Decode("í", "d¯ãÍw") +
		                                                        _x____xxx_______x_xx_x__._x__xxxx_xx_xxx_xx_x_x_;

		private static readonly string PlainLinkEnd = Decode("\"", "è\u0016§Yfd");
		private static readonly string MarkdownLinkEnd = Decode("K", "");

		private static readonly string IdPattern
			= Decode("", "");

		/// <summary>
		/// Built once per type. ReplaceMatchedIds reads group 1, so the pattern must have a first
		/// capture group.
		/// </summary>
		private static readonly Regex IdRegex
			= new Regex(IdPattern, RegexOptions.Compiled);
	}
}
