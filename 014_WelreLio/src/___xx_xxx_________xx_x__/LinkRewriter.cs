/*
 * Rewrites id references inside note files, replacing ids through a GuidMapper and a source brain
 * id by a target brain id. RewriteFile reads a file and passes its text to RewriteLinks, which
 * finds links between start and end markers chosen by the note format and maps the ids inside
 * them. For markdown, the text also goes through ReplaceMarkdownGuids, which maps every id the
 * regex finds. The file is written back only when the text changed, and the marker strings and log
 * messages are built once at type load by DecodeString.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace WelreLio.___xx_xxx_________xx_x__ {
	public static class LinkRewriter
	{
		private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("", "À¦\u0091]\u0006â¯'"));

		private static readonly string TextLinkStart = DecodeString("R\u0011òâè¨¾", "Ø\u0096U\u00AD;3g÷") + _xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_;
		private static readonly string MarkdownLinkStart = DecodeString("»", "ÒgØ\u0080Ý") + _xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_;
		private static readonly string TextLinkEnd = DecodeString("<", "");
		private static readonly string MarkdownLinkEnd = DecodeString("|", "");

		private static readonly string GuidPatternText = DecodeString("¬ÈÀ\u008C\u0083ìêâíâùòºØÂÏ\u009C(jNa\u0019Ut\u001B`{cmc;WCL\u001D®ìÌã«Ûö\u0099æýà«ä£¾ÜÞÃc$vJe\u0014\u001EN\u0013\u001Dfa|\u0001M", "äpÂuö¾\u008F\u0098");
		/// <summary>
		/// Compiled once and shared; its first capture group holds the id text that
		/// ReplaceMarkdownGuids parses.
		/// </summary>
		private static readonly Regex GuidPattern = new Regex(GuidPatternText, RegexOptions.Compiled);
		public static void RewriteFile(Guid sourceBrainId, Guid targetBrainId, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap, string path, WelreLio.Core.Model.NoteFormat format)
		{
			// A missing path is skipped without any log entry.
			if (File.Exists(path)) {
				string originalText = File.ReadAllText(path);
				string newText = RewriteLinks(originalText, idMap, sourceBrainId, targetBrainId, format);
				if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
					newText = ReplaceMarkdownGuids(newText, idMap);

				// The ordinal comparison avoids writing files whose text came out unchanged.
				if (!originalText.Equals(newText))
					File.WriteAllText(path, newText);
			}
		}

		/// <summary>
		/// Rebuilds the text by copying each gap before a match's first group and then the mapped
		/// id; Guid.Parse throws on a group that is not a valid Guid.
		/// </summary>
		public static string ReplaceMarkdownGuids(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap) {
			StringBuilder result = new StringBuilder();
			MatchCollection matches = GuidPattern.Matches(text);
			int position = 0;
			foreach (Match match in matches) {
				int length = match.Groups[1].Index - position;
				result.Append(text.Substring(position, length));
				Guid oldId = Guid.Parse(match.Groups[1].Value);

				var newId = idMap._x__x_xxxx_x__x_x__xxxxx(oldId);
				string newIdText = newId.ToString();
				result.Append(newIdText);
				// The cursor moves by the gap plus the new id's length; Guid.ToString() gives 36
				// characters, so a 36-character matched id is stepped over exactly.
				position += length + newIdText.Length;
			}
			result.Append(text.Substring(position));
			return result.ToString();
		}

		public static string RewriteLinks(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap, Guid sourceBrainId, Guid targetBrainId, WelreLio.Core.Model.NoteFormat format)
		{
			StringBuilder result = new StringBuilder();

			int position = 0;

			// Every format other than MarkdownText uses the text markers.
			string linkStart = format != WelreLio.Core.Model.NoteFormat.MarkdownText ? TextLinkStart : MarkdownLinkStart;
			string linkEnd = format != WelreLio.Core.Model.NoteFormat.MarkdownText ? TextLinkEnd  : MarkdownLinkEnd;

			while (true) {
				// Markers are found ignoring case; when none is left, the rest of the text is
				// copied and the loop ends.
				var start = text.IndexOf(linkStart, position, StringComparison.InvariantCultureIgnoreCase);
				if (start == -1) {
					result.Append(text.Substring(position));
					break;
				}
				// The start marker is copied unchanged with the text before it, so only the link
				// body is rewritten.
				start += linkStart.Length;

				result.Append(text.Substring(position, start - position));

				int end = text.IndexOf(linkEnd, start, StringComparison.InvariantCultureIgnoreCase);
				string link = text.Substring(start, end - start);

				// The part count picks the link shape. One or two parts hold an id with an
				// optional suffix, and four parts hold a brain id and an item id in parts 1 and 2.
				// Any other count, such as a three-part link, is copied as it is.
				var parts = link.Split('/');

				if (parts.Length <= 2) {
					Guid id;
					try {
						id = _xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[0]);
						string mappedId = _xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(idMap._x__x_xxxx_x__x_x__xxxxx(id));
						parts[0] = mappedId;
					}
					catch (Exception) {
						Logger.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("ù§¤¸¾\u0086É\u0084\u0098ÞvlfhG\twbw\u0001l:4\u0012\u0001\u000B\u0013]ëí²÷ÏÓËÆ\u0086ã±á¥ÿËÍ\u0080\u0093jy1tvHF\u0014L+%<w0\n\u0018S\u0018ä¨âùùÍÍÛÜ¤", "ÑÏÀ]Ó\u0014"), link), 80);
					}

					result.Append(parts[0]);
					if (parts.Length == 2) {
						result.Append(DecodeString("\u0085", "") + parts[1]);
					}
				}
				else if (parts.Length == 4) {
					try {
						// Only links into the source brain are redirected; a four-part link with
						// another brain id is written back unchanged.
						if (_xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[1]) == sourceBrainId) {
							parts[1] = _xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(targetBrainId);
							Guid itemId = _xx_xx_xx_xxxx_x___xx__.__xx__xx__x_____xx_x___x(parts[2]);
							string mappedId = _xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(idMap._x__x_xxxx_x__x_x__xxxxx(itemId));
							parts[2] = mappedId;
						}
					}
					catch (Exception) {
						Logger.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("\u0096¶·\u0089\u0089\u0097Úvf0g\u007FW_V\u001A\u0006\u001D\u0006\u0012}\r\u0005\u0001\u0010äâ®úú\u0083ÄÞÌÚµ÷ô\u00A0Ò\u0094ÐÚÞre}h\u0002EYYUe;:6\rH\u0001\u0019\t¤é÷¹ÍÈÊÜÚª¯µ", "r3jÀUÀÆ\u0006I£"), link), 101);
					}

					result.Append(parts[0]);
					// Rejoins the four parts, putting the same separator string before parts 1 to
					// 3.
					for (int i = 1; i < 4; i++) {
						result.Append(DecodeString("\r", "¦\u0016!Dóimó") + parts[i]);
					}
				}
				else {
					result.Append(link);
				}

				// Resuming at the end marker means it is copied as the prefix of the next pass or
				// in the final tail.
				position = end;
			}

			return result.ToString();
		}

		/// <summary>
		/// Char transform: the seed is the sum of the key's first four chars, and char i is XORed
		/// with (seed + 7·i) mod 255. For a seed of 300, char 2 is XORed with 314 mod 255 = 59.
		/// Since XOR undoes itself, applying it twice with the same key returns the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

	}
}
