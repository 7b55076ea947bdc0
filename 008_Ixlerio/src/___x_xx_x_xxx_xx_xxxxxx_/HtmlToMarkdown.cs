/*
 * Converts an HTML fragment to Markdown in three stages around a ReverseMarkdown Converter.
 * ConvertHtml first edits an HtmlAgilityPack DOM through helpers that each report whether they
 * changed it, then rewrites the HTML text with regexes and literal replacements, converts it with
 * custom tag converters, and rewrites the Markdown in further passes. The output is then split
 * into lines, some lines are joined, and FormatLine rewrites each line using its neighbours,
 * calling back into ConvertHtml for table cells that still hold HTML. All patterns and marker
 * strings are static readonly fields built once by DecodeString and shared by every call.
 */
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio;
using ____xxx_xx_xxx____xxx__ = Ixlerio.Converters.ClassAwareStrongConverter;
using _xxxxx_xxxxx__xxxx_xx_ = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using _xxx_x__xx_xx__x___x_x = Ixlerio.Converters.ClassAwarePreConverter;
using __xx_xxx_xxxxx___x___xxx = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using ___xxxx__xx_xxx__xx_xx_x = Ixlerio.Converters.ClassAwareCodeConverter;
using _xx_xxx__x_x_x_x____xxx = Ixlerio.Converters.ClassAwareDivConverter;
using ___x_xxxxxx_x_x_xxxx_x__ = Ixlerio.Converters.ClassAwareLinkConverter;
using _xx__x_x___xx__xx_xxx_xx = Ixlerio.Converters.PandocStyleTableConverter;
using __x_x___xx__x_x_x__x___ = Ixlerio.RegexHelper;

namespace Ixlerio.___x_xx_x_xxx_xx_xxxxxx_
{
	/// <summary>
	/// Stateless after type initialization: every member is static, and the fields below are only
	/// read once built.
	/// </summary>
	public static class HtmlToMarkdown
	{
		/// <summary>
		/// Reverses a position-dependent XOR. The first four key characters are summed, and
		/// character i is XORed with (sum + 7i) % 255, so each mask lies in 0..254 and the output
		/// keeps the input's length. For a key whose first four characters sum to 300, position 0
		/// uses mask 45 and position 1 uses mask 52. XOR is its own inverse, so running the output
		/// through again with the same key restores the input.
		/// </summary>
		private static string DecodeString(string encrypted, string key)
		{
			// The int sum is cast to char, so it wraps modulo 65536 before the per-position offset
			// is added.
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encrypted.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Every string below is built by DecodeString during type initialization. Static
		/// initializers run in declaration order, so each pattern field must stay above the Regex
		/// that is constructed from it; otherwise the Regex constructor would receive null.
		/// </summary>
		private static readonly string RegexHrefDouble = DecodeString("3:\u00A0ÍáâøÖûÞØ£¢¦º°\u0087\u008F\u0083Ù@G", "r\u0086±È¨L\u0081â");

		/// <summary>
		/// AddTaskListMarkers prepends this or _ArticleCentered to list items, and FormatLine later
		/// recognises and consumes either one.
		/// </summary>
		private static readonly string _ArticleNewline = DecodeString("¬³ÛAautuGCKy)-,=8\0&\u0013\u000Bëâü´Üã", "mÑ\u008E\u001Fy¶áL×ÊVÝ¶");

		private static readonly string _ArticleCentered = DecodeString("3:\u00A0ËçóþÏÉÝÁ\u0095©\u00AD½¹\u0080\u0081\u0094\u009CMf|~yQ\u000Bqx", "6\u0096ê»éÊÇ·Ô \u001B\u0089");

		/// <summary>
		/// Passed to BreakBeforeMarker at the end of ConvertHtml, like _LessThenChar below.
		/// </summary>
		internal static readonly string _MathJaxBeginDouble = DecodeString("\u0082\u0089ñ\u009A¿\u008B\u0099\u0092\u0096AautuGCKy)-,=8\0&\u0013\u000Bëâü´Üã", "Ji?Ïµ°ÄOØ");

		internal static readonly string _LessThenChar = DecodeString("", "");

		/// <summary>
		/// Spliced into several literal replacements in ConvertHtml; ReplaceShortMatches measures
		/// its matches against this string's length.
		/// </summary>
		private static readonly string _BlockArrowKey = DecodeString("\u000E\u0015}&\u0012\u0005\n\u001EÈèã÷ËÇÕúß·§¶¨À¨¯", "");

		/// <summary>
		/// EscapeLinkTargets writes this and HTTPreplacement into link targets, and ConvertHtml
		/// replaces both again after RewritePairedMarkers has run.
		/// </summary>
		public static readonly string TextSpaceConverted = DecodeString("\u0019 F:\u0014\u001BÇëâð¾æí", "v²ö9\u0001=4fÇ");

		public static readonly string HTTPreplacement = DecodeString("", "&Â¤¬\u0088w\u0096w");

		private static readonly string _ProtocolsRegex = DecodeString("\u0015CCG)){tJWF*R÷ÿëõÅ\u0099", "\u0019üT¾³¢");

		/// <summary>
		/// Multiline makes ^ and $ match at every line break, and IgnoreCase applies to the whole
		/// pattern.
		/// </summary>
		private static readonly Regex StripRegex = new Regex(_ProtocolsRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

		private static readonly string CollapsePattern = DecodeString("c\u0018?x\u0005JG2\u001B'®ÖºÅ¿", "÷R®DHh");

		private static readonly Regex CollapseRegex = new Regex(CollapsePattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

		private static readonly string TextMatchPattern = DecodeString("", "¹ø\u001Bë\u009C=\u0003|u\u001B*°Lí");

		private static readonly Regex TextMatchRegex = new Regex(TextMatchPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string WrapPattern = DecodeString("", "+8\\@\u009Cm");

		private static readonly Regex WrapRegex = new Regex(WrapPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string ShortMatchPattern = DecodeString("¹Äñ\u0099ñôç\u0082è\u0095¯ª\u0097\u008D½\u009Fueyy{hMAQ$:n\n\u001D8+.\u0017¿®", "ãh²\u009288¯");

		private static readonly Regex ShortMatchRegex = new Regex(ShortMatchPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string LinkPattern = DecodeString("ÖÊ°ÄøñÚç\u009F\u0094úè÷¹±¯Ò*RNKpy\u0005n\u0010~a\u0013\u007F", "Ì¹\u000C÷¹");

		private static readonly Regex LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled);

		private static readonly string ConstantPattern = DecodeString("¬Ñ]4mdA\u001A\u0002\r\u0011m<}y!\u001F5\nKSû¤¼Ç\u009EËÂë\u0080ìó÷", "·Fu\u007F");

		private static readonly Regex ConstantRegex = new Regex(ConstantPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

		private static readonly string PairedMarkerPattern = DecodeString("òº´¸«\u0081[%;7\u0008\0sA\u00148c\u000E.IOC\\TØÖÆÅã\u0082\u0084", "");

		private static readonly Regex PairedMarkerRegex = new Regex(PairedMarkerPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string AltPairedMarkerPattern = DecodeString("", "");

		private static readonly Regex AltPairedMarkerRegex = new Regex(AltPairedMarkerPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string GroupedSpanPattern = DecodeString("u[WSX©ÛÕ½Çýöìå\u0095ùäü\u0087\u008CÀØ¬\u00A0ZVI1\u001D\0ljbmd\u0008\u0004=\u00063_ ®´»Å\u0089", "");

		private static readonly Regex GroupedSpanRegex = new Regex(GroupedSpanPattern, RegexOptions.Compiled);

		private static readonly string LeftoverPattern = DecodeString("", "?é\u008F±ZnGf¤");

		private static readonly Regex LeftoverRegex = new Regex(LeftoverPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string EmbedPattern = DecodeString("a\u000B\t\u007F8\u0010-SÝÓ§ÍÃøÅéäêî\u0093\u0089ôË\u0082\u0085\u008Cp=R:@\u000CVYLK6>n\u0007M5_^VüãæîÔô\u0081ÔØ\u0098ä®®\u0097\u0090²Û\u0085k~flBB\0VS.\u0016~p(\u0007\u0019\u0017\u0013Þ¶æªâÀÁÑß¥\u0094àÿôÌ·¡Ó(T&", "¡>ñw");

		private static readonly Regex EmbedRegex = new Regex(EmbedPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string BreakPattern = DecodeString("R½êýÊî\u008Eð\u0092åï\u009Añëõ", "Ã\u0083Eíq\u009C§");

		private static readonly Regex BreakRegex = new Regex(BreakPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string FixedMarkupPattern = DecodeString("", "");

		private static readonly Regex FixedMarkupRegex = new Regex(FixedMarkupPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly string WidthPattern = DecodeString("", "å»Bf:");

		private static readonly Regex WidthRegex = new Regex(WidthPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// True only for a non-empty string made solely of U+0020: "   " gives true, while "" ,
		/// null and " \t" give false.
		/// </summary>
		public static bool IsOnlySpaces(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != ' ')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Of the top-level nodes, those with the first name are ignored, those with the second are
		/// counted, and any other node makes the result false. The result is true only when the
		/// count is exactly one, so an empty document or two counted nodes give false.
		/// </summary>
		public static bool IsSingleElementDocument(string html)
		{
			HtmlDocument htmlDocument = new HtmlDocument();
			htmlDocument.LoadHtml(html);
			HtmlNodeCollection childNodes = htmlDocument.DocumentNode.ChildNodes;
			int num = 0;
			foreach (HtmlNode item in childNodes)
			{
				string text = item.Name.ToLower();
				if (!(text == DecodeString("<=+\u0007", "-úÀhÆ\"\u0081")))
				{
					if (!(text == DecodeString("\u007FpC", "yzå<!\u0089\u008C-ÁÚÜ2\u001AQ\u0098¹½")))
					{
						return false;
					}
					num++;
				}
			}
			if (num != 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Entry point, and also re-entered by FormatLine for table cells that need HTML
		/// conversion. The three flags are passed down unchanged through that recursion.
		/// </summary>
		public static string ConvertHtml(string translatedHtmlCode, bool recursion, bool reTable, bool beautyTable)
		{
			// Everything from the first NUL character onward is discarded: "ab\0cd" becomes "ab".
			if (translatedHtmlCode.IndexOf('\0') != -1)
			{
				translatedHtmlCode = translatedHtmlCode.Remove(translatedHtmlCode.IndexOf('\0'));
			}
			HtmlDocument htmlDocument = new HtmlDocument();
			htmlDocument.LoadHtml(translatedHtmlCode);
			// Evaluated before any DOM edits, so it reflects the input document; its result is
			// only consulted at the very end.
			bool flag = ContainsSpecialContent(htmlDocument);
			// Each helper returns whether it modified the DOM. The |= operator does not
			// short-circuit, so every helper always runs; the order means list markers are added
			// before any nodes are removed.
			bool flag2 = AddTaskListMarkers(htmlDocument);
			flag2 |= RemoveMarkedElements(htmlDocument);
			flag2 |= RemoveSelectedNodes(htmlDocument);
			flag2 |= RemoveAttributeFromElements(htmlDocument);
			// When the selected node exists, its inner HTML (already edited) replaces the input.
			// Otherwise the document is re-serialized only if something changed, so untouched
			// input keeps its original text instead of HtmlAgilityPack's output.
			string text = GetInnerContent(htmlDocument);
			if (text != null)
			{
				translatedHtmlCode = text;
			}
			else if (flag2)
			{
				translatedHtmlCode = DocumentToString(htmlDocument);
			}
			translatedHtmlCode = StripUnwantedMarkup(translatedHtmlCode);
			translatedHtmlCode = WrapMatches(translatedHtmlCode);
			// Inserts RegexHrefDouble into the HTML; the block after conversion removes it again,
			// so both blocks must stay in step.
			if (recursion)
			{
				translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("", ""), RegexHrefDouble);
				translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("sy-ZaN\t¾", ""), DecodeString("Çax/\u0012", ""));
			}
			translatedHtmlCode = NormalizeBreaks(translatedHtmlCode);
			translatedHtmlCode = ReplaceWithFixedMarkup(translatedHtmlCode);
			// Only the reTable path adds padding, matching the converter choice made for the same
			// flag below.
			if (reTable)
			{
				translatedHtmlCode = AppendWidthPadding(translatedHtmlCode);
			}
			// Literal substitutions applied in this order; later ones see the output of earlier
			// ones, and several splice in _BlockArrowKey, which ReplaceShortMatches depends on.
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("s4/ZaN\u000Cì¹", "ze4;ÜW½"), DecodeString("\u001E'WE\u000E", "sC´¨ú\u0005ÅªÍÁ"));
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("", "??Ójõc=ÍYúT\u001A"), DecodeString("\u0084©óÏ\u0094", "\u0087\r÷\u0002Ñpî\tz'O"));
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("gM\u001C\u001CIt", "Ä¶=¢ê\rëÜßÜ"), DecodeString("¥\u008FÒÂ\u008B", "") + _BlockArrowKey + DecodeString("t", "\u008Ax\u009Aà{ðà\u00A0v´ý;çs."));
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("\u0093\u0099Ò¨õØ", "mT£Jç\u0093Vç\u0088"), DecodeString("ìø±\u0089Ò", "¼5$ºn\u0001") + _BlockArrowKey + DecodeString("\u009B", "[J\u0092YP"));
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("N\ráåâð¢", "À3e\u0019\u0011Â1ÉÍ¥"), _BlockArrowKey + DecodeString("", "\u000BÅ\u0081\u000C\u0095@ÓÁ&*'æ"));
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("", "ë\u008FdÞùï±K \u0011"), DecodeString("", "©§\u0084zÕÊ") + _BlockArrowKey);
			translatedHtmlCode = translatedHtmlCode.Replace(DecodeString("", "\u007F\u008D\u0093í¾Ñ:ãWûgWé'"), DecodeString("\u000C\u0007\u00ADªÌçýÊÄÿ×Ë£¾\u0096º\u0091\u008CÝÚ\u0080", "o\u001C£C\u0080nÛ"));
			translatedHtmlCode = RemoveDelimitedBlocks(translatedHtmlCode);
			// Unknown tags are bypassed rather than dropped, GitHub-flavoured output is produced,
			// HTML comments are removed, and SmartHrefHandling is on.
			Config cFG = new Config
			{
				UnknownTags = Config.UnknownTagsOption.Bypass,
				GithubFlavored = true,
				RemoveComments = true,
				SmartHrefHandling = true
			};
			Converter converter = new Converter(cFG);
			// Registering a converter for a tag name replaces ReverseMarkdown's built-in handling
			// of that tag for this Converter instance.
			converter.Register(DecodeString("ééþàè", "Ô¡.ÛÛ"), new ByPassTagConverter(converter));
			converter.Register(DecodeString("", "úÓQI"), new ____xxx_xx_xxx____xxx__(converter));
			converter.Register(DecodeString("áìÐ", "VåÑ\u0084\u0092ôg()"), new _xxxxx_xxxxx__xxxx_xx_(converter));
			converter.Register(DecodeString("y", "wi½m\u001Dê5ÏU»:¹\u0081\ntë"), new _xxx_x__xx_xx__x___x_x(converter));
			// reTable picks which of the two code converters handles this tag; both receive
			// beautyTable.
			if (reTable)
			{
				converter.Register(DecodeString("ÐÚÐÖ", "©V«÷û\u009F\u0015záÎ®D"), new __xx_xxx_xxxxx___x___xxx(converter, beautyTable));
			}
			else
			{
				converter.Register(DecodeString("emEE", "£Ø÷¡Ö\rµä\u0012Ù\u009120:öñã"), new ___xxxx__xx_xxx__xx_xx_x(converter, beautyTable));
			}
			converter.Register(DecodeString("óÌÏ", "£¸Ñl\u0084c\u0095Â"), new _xx_xxx__x_x_x_x____xxx(converter));
			converter.Register(DecodeString("", ""), new ___x_xxxxxx_x_x_xxxx_x__(converter));
			// The table converter is given its own new Converter with the same Config, so the
			// custom registrations above do not apply to content it converts.
			converter.Register(DecodeString("", "\t+¬\u0004kÒ½\u0011\u00AD/Û"), new _xx__x_x___xx__xx_xxx_xx(new Converter(cFG)));
			string text2 = converter.Convert(translatedHtmlCode);
			if (recursion)
			{
				// The longer sequence ending in RegexHrefDouble is removed first; reversing these
				// two lines would let the second replacement consume its tail and leave the prefix
				// behind.
				text2 = text2.Replace(DecodeString("o8\u0013V", "£G^\n\u0099ßï\u009F\u0008ìõãó") + RegexHrefDouble, "");
				text2 = text2.Replace(RegexHrefDouble, DecodeString("\u0091", "«W¤óçý\u000Bq^"));
			}
			text2 = text2.Replace(DecodeString("Å¼äý\u0095¬\u0084\u0085\u009D´m}ud\\D_V\u0017l6", "\u0008Ì\"Ä\u000CDP¸\u0001"), DecodeString("ûïøñ¡\u0098\u0090\u0091nIaayPhPKZk`j", "I\u0095F¢`d|s°3"));
			text2 = text2.Replace(DecodeString("I3-!Ù£", "Ò\\Àx"), DecodeString("ï\u008E\u0081Ë", ""));
			// Entities are decoded here, so the replacements above see encoded text and those
			// below see the decoded characters.
			text2 = WebUtility.HtmlDecode(text2);
			text2 = text2.Replace(DecodeString("3)", "\u008BÞJºâ\u0093Iy~½"), DecodeString("Þ", ""));
			text2 = text2.Replace(DecodeString("\u0082\u009C", ""), DecodeString("\u0018", ""));
			// Markdown passes run in a fixed order: link targets are escaped before the
			// paired-marker rewrites, and the inserted tokens are turned back only after
			// RewritePairedMarkers.
			text2 = ReplaceWithConstant(text2);
			text2 = EscapeLinkTargets(text2);
			text2 = RewritePairedMarkers(text2);
			text2 = text2.Replace(TextSpaceConverted, DecodeString("/", ""));
			text2 = RewriteAltPairedMarkers(text2);
			text2 = text2.Replace(HTTPreplacement, DecodeString("?", "¥ÞÞü\u0083\u001B!\u0015áW$¯\u001FiÀ"));
			text2 = ReplaceShortMatches(text2);
			text2 = RewriteGroupedSpans(text2);
			text2 = RewriteEmbeds(text2);
			text2 = RemoveLeftoverMarkup(text2);
			text2 = TrimUnbalancedMarkers(text2);
			// A line that starts with one marker but lacks the closing one is joined with the
			// following lines up to the first line that ends with the closing marker. The lines
			// are concatenated without separators. For a closing line at k = j + 2, lines j..j+2
			// become list[j] and RemoveRange drops two entries. A following line that starts with
			// the stop marker ends the search and leaves the lines unchanged.
			List<string> list = text2.Split('\n').ToList();
			for (int j = 0; j < list.Count; j++)
			{
				string text3 = list[j];
				if (text3.StartsWith(DecodeString("#", "")) && !text3.EndsWith(DecodeString("H", "")))
				{
					for (int k = j + 1; k < list.Count; k++)
					{
						string text4 = list[k];
						if (text4.StartsWith(DecodeString("\u0004", "®å~e\u0080")))
						{
							break;
						}
						if (text4.EndsWith(DecodeString("$", "ºÁazw¤KxÛ½")))
						{
							StringBuilder stringBuilder = new StringBuilder();
							stringBuilder.Append(text3);
							for (int l = j + 1; l <= k; l++)
							{
								stringBuilder.Append(list[l]);
							}
							list[j] = stringBuilder.ToString();
							list.RemoveRange(j + 1, k - j);
							break;
						}
					}
				}
			}
			StringBuilder stringBuilder2 = new StringBuilder();
			for (int m = 0; m < list.Count; m++)
			{
				string text5 = list[m];
				// A leading empty line is skipped, so the output never starts with that line's
				// separator.
				if (m == 0 && text5.Length == 0)
				{
					continue;
				}
				// Neighbours are taken from the unformatted list, so FormatLine's table-row checks
				// always compare against raw lines.
				string previousLine = ((m > 0) ? list[m - 1] : "");
				string upcomingLine = ((m < list.Count - 1) ? list[m + 1] : "");
				text5 = FormatLine(text5, previousLine, upcomingLine, recursion, reTable, beautyTable);
				stringBuilder2.Append(text5);
				stringBuilder2.Append(DecodeString("_", ""));
			}
			// Counts trailing '\n' characters from the end, stopping at index 1 so the first
			// character is never removed; "ab\n\n" loses two characters and becomes "ab".
			int num = 0;
			for (int num2 = stringBuilder2.Length - 1; num2 > 0; num2--)
			{
				if (stringBuilder2[num2] != '\n')
				{
					break;
				}
				num++;
			}
			if (num > 0)
			{
				stringBuilder2.Remove(stringBuilder2.Length - num, num);
			}
			string text6 = stringBuilder2.ToString();
			text6 = BreakBeforeMarker(text6, _MathJaxBeginDouble, DecodeString("\u0094", "\u00A0F}[ò\u009FA\u0094´"));
			text6 = BreakBeforeMarker(text6, _LessThenChar, DecodeString("o", "d={%Ý=4wå\u001D¸c\u0093\u0096"));
			text6 = CollapseMatchedSequences(text6);
			text6 = text6.Replace(DecodeString("ó\u000B\u0002\";0.", ""), DecodeString("", ";ÎÖ\u00ADåå\u0019\u0005z²<\\æ"));
			// The replacement runs only when the input document held the special content and a
			// static setting read from another type is also true.
			if (flag && _x_xxx_xxx_x_x_x__x____._x_x_x____x_xxxxx_x_xxxx)
			{
				text6 = text6.Replace(DecodeString("\u009F\u0096", ""), DecodeString("3", "¦\u0007\u0097ó"));
			}
			return text6;
		}

		private static string StripUnwantedMarkup(string e)
		{
			return StripRegex.Replace(e, "");
		}

		/// <summary>
		/// Save leaves the stream positioned at its end, so the Seek back to the start is required;
		/// without it ReadToEnd would return an empty string.
		/// </summary>
		public static string DocumentToString(HtmlDocument document)
		{
			using MemoryStream memoryStream = new MemoryStream();
			document.Save(memoryStream, Encoding.UTF8);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			using StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8);
			return streamReader.ReadToEnd();
		}

		/// <summary>
		/// Works line by line: when a line holds an odd number of pattern matches, a single leading
		/// marker character is dropped unless the line begins with the two-character exception, and
		/// likewise for a trailing one. Lines with an even count, such as two matches, are left as
		/// they are.
		/// </summary>
		private static string TrimUnbalancedMarkers(string markdown)
		{
			string[] array = markdown.Split('\n');
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				if (Regex.Matches(text, DecodeString("\u0012", "B,²Q¥âÃbý\u0085}Ì5")).Count % 2 != 0)
				{
					if (text.StartsWith(DecodeString("!", "£þ7gÔ3")) && !text.StartsWith(DecodeString("\u0091\u0098", "")))
					{
						text = text.Substring(1);
					}
					if (text.EndsWith(DecodeString("õ", "")) && !text.EndsWith(DecodeString("kr", "")))
					{
						text = text.Substring(0, text.Length - 1);
					}
				}
				array[i] = text;
			}
			return string.Join(DecodeString("Ü", ""), array);
		}

		private static string CollapseMatchedSequences(string markdown)
		{
			// Each match loses the three characters that precede its last two: "abcdefg" becomes
			// "ab" + "fg" = "abfg". This relies on every match being at least five characters
			// long.
			return CollapseRegex.Replace(markdown, delegate (Match match)
			{
				string input3 = match.Value;
				return input3.Remove(input3.Length - 5) + input3.Substring(input3.Length - 2);
			});
		}

		/// <summary>
		/// The returned text is a prefix built in stringBuilder followed by the rewritten line.
		/// Prefixes are added for indentation, list markers and table rows, while the line itself
		/// is stripped of what the prefix replaces.
		/// </summary>
		private static string FormatLine(string line, string previousLine, string upcomingLine, bool recursion, bool reTable, bool beautyTable)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (line == DecodeString("qBCP]", ""))
			{
				line = DecodeString("ÙÖ.", "1ä_\u007F\u0082l·àÄí ");
			}
			// Only a line longer than the three-character prefix is rewritten, so a bare prefix
			// passes through unchanged.
			if (line.StartsWith(DecodeString("<\u0003\n", "Þ»9\u0088¨è¡ïô"), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
			{
				line = DecodeString("U\\#", "\u0098öÊÚÒ\u0012·'â¿X5C") + line.Substring(3).Replace(DecodeString("©", "zÂ\u00ADÞÌ"), "");
			}
			if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out var n))
			{
				line = ReplaceMatchingText(line);
				// At each four-character token found, the characters just before and after it are
				// checked; a line boundary counts as whitespace. When both neighbours are
				// non-whitespace, the token becomes a single character, otherwise it is deleted: a
				// token between "a" and "b" is replaced, while one after a space is removed.
				for (int num = line.IndexOf(DecodeString("Ï\u0098p7", "p¤ßþ´ðs\u0085"), StringComparison.OrdinalIgnoreCase); num != -1; num = line.IndexOf(DecodeString("k<\u0017R", "ÖÞ¨ø\u0093çÚ"), StringComparison.OrdinalIgnoreCase))
				{
					int num2 = num - 1;
					int num3 = num + 4;
					bool flag = false;
					bool flag2 = false;
					if (num2 < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[num2]))
					{
						flag = true;
					}
					if (num3 >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[num3]))
					{
						flag2 = true;
					}
					bool num4 = !flag && !flag2;
					line = line.Substring(0, num) + (num4 ? DecodeString("£", "ª¸x§POYÌïZ©Í«") : "") + line.Substring(num + 4);
				}
				// n is reused from the table-row check and reset here. Each run of four leading
				// spaces becomes a tab, and a remainder of 2 or 3 spaces is kept while a single
				// leftover space is dropped: 6 spaces give tab + 2 spaces, 5 give one tab, and 1
				// gives nothing.
				n = 0;
				int i;
				for (i = 0; i < line.Length; i++)
				{
					if (line[i] != ' ')
					{
						break;
					}
					n++;
					if (n == 4)
					{
						stringBuilder.Append('\t');
						n = 0;
					}
				}
				if (n > 1)
				{
					for (; n > 0; n--)
					{
						stringBuilder.Append(' ');
					}
				}
				line = line.Substring(i);
			}
			// After the two-character prefix, each repeated two-character pair adds one indent
			// string, and the loop requires at least one character beyond the pair. Two pairs give
			// num5 = 2 and num6 = 2 + 4 = 6. A following task marker inserted by
			// AddTaskListMarkers is consumed and mapped to its own output; without one, a default
			// is used.
			if (line.StartsWith(DecodeString("$0", "¾wA\u0091»\u0086"), StringComparison.OrdinalIgnoreCase))
			{
				int num5 = 0;
				int num6 = 0;
				for (int num7 = 2; num6 + num7 + 2 < line.Length && line.Substring(num6 + num7, 2) == DecodeString("as", ""); num7 += 2)
				{
					num5++;
					stringBuilder.Append(DecodeString("Ö", "]\u0006[!Y³Õ\u0010ß"));
				}
				num6 += 2 + num5 * 2;
				string text = line.Substring(num6);
				if (text.StartsWith(_ArticleNewline))
				{
					num6 += _ArticleNewline.Length;
					stringBuilder.Append(DecodeString("îì", "rJ'á\u0012%\"7-ó"));
				}
				else if (text.StartsWith(_ArticleCentered))
				{
					num6 += _ArticleCentered.Length;
					stringBuilder.Append(DecodeString("W¡", ""));
				}
				else
				{
					stringBuilder.Append(DecodeString("\u0082\u008F", "e\u0096\u007F-áÉ\u0012}p¸âÇ/58F"));
				}
				line = line.Substring(num6);
			}
			if (line.StartsWith(DecodeString("\u001E]3!8`B", "\u0007@þñ*\u0018U"), StringComparison.OrdinalIgnoreCase))
			{
				stringBuilder.Append(DecodeString("\u0002\u000F", "ð\u00026þ\u00AD"));
				// Substring(7) and Substring(2) below strip exactly the prefix length that was
				// tested.
				line = line.Substring(7);
			}
			if (line.StartsWith(DecodeString("Ê¤", "õ½\r¼NfÁwÌ["), StringComparison.OrdinalIgnoreCase))
			{
				stringBuilder.Append(DecodeString("íî", ""));
				line = line.Substring(2);
			}
			// For a heading line whose remaining text reports a positive indent, the line is
			// rebuilt as that many indent strings, then '#' repeated level times, a separator and
			// the returned text. For example, level 2 with indent 1 gives one indent string
			// followed by "##".
			int num8 = Ixlerio.Markdown.MarkdownHelper.GetHeadingLevel(line);
			if (num8 > 0)
			{
				int num9 = Ixlerio.Markdown.MarkdownHelper.GetHeadingIndent(line.Substring(num8 + 1), out string ex);
				if (num9 > 0)
				{
					StringBuilder stringBuilder2 = new StringBuilder();
					for (int j = 0; j < num9; j++)
					{
						stringBuilder2.Append(DecodeString("Â$", "nH\u0090µ¾"));
					}
					stringBuilder2.Append(new string('#', num8) + DecodeString("Ú", "\u009E\r¤ª"));
					stringBuilder2.Append(ex);
					line = stringBuilder2.ToString();
				}
			}
			if (Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out n))
			{
				// An isolated row, with no table row on either side, gets an extra prefix.
				if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(upcomingLine, out n) && !Ixlerio.Markdown.MarkdownHelper.IsTableRow(previousLine, out n))
				{
					stringBuilder.Append(DecodeString("po\u0010", ""));
				}
				// The segment before the first '|' becomes a fixed opening character and the
				// segment after the last '|' is skipped. "|a|b|" splits into ["", "a", "b", ""],
				// yielding the opener plus cells a and b.
				string[] array = line.Split('|');
				StringBuilder stringBuilder3 = new StringBuilder();
				for (int k = 0; k < array.Length - 1; k++)
				{
					if (k == 0)
					{
						stringBuilder3.Append(DecodeString("\u0016", "\u0081?í»´)"));
						continue;
					}
					string text2 = array[k].Trim();
					// Cells that still look like HTML are converted recursively and their
					// separators turned into CellBreak. Other cells are split on a four-character
					// separator, each piece is formatted without neighbours, and the pieces are
					// rejoined with CellBreak.
					if (NeedsHtmlConversion(text2))
					{
						text2 = ConvertHtml(text2, recursion, reTable, beautyTable).Replace(DecodeString("¯", ""), Ixlerio.Markdown.MarkdownHelper.CellBreak);
					}
					else
					{
						string[] array2 = text2.Split(new string[1] { DecodeString("%BU\u0010", "®þÃ§YóØIÉ") }, StringSplitOptions.None);
						for (int l = 0; l < array2.Length; l++)
						{
							array2[l] = FormatLine(array2[l], null, null, recursion, reTable, beautyTable);
						}
						text2 = string.Join(Ixlerio.Markdown.MarkdownHelper.CellBreak, array2);
					}
					text2 = TrimCellBreaks(text2);
					// A single Replace pass: two adjacent CellBreaks become one, but three become
					// two.
					text2 = text2.Replace(Ixlerio.Markdown.MarkdownHelper.CellBreak + Ixlerio.Markdown.MarkdownHelper.CellBreak, Ixlerio.Markdown.MarkdownHelper.CellBreak);
					stringBuilder3.Append(text2);
					stringBuilder3.Append(DecodeString("-", "ö\u0006hëNêYD\u001C>:\u0083VI"));
				}
				line = stringBuilder3.ToString();
			}
			return stringBuilder.ToString() + line;
		}

		/// <summary>
		/// Strips four characters per step from both ends, so it relies on both tokens being four
		/// characters long.
		/// </summary>
		private static string TrimCellBreaks(string cell)
		{
			while (cell.StartsWith(DecodeString("\u007F(#f", "ÊÑ°õÞæ]M\u009C&¾±Â")) || cell.StartsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
			{
				cell = cell.Substring(4);
			}
			while (cell.EndsWith(DecodeString("-zm\u0018", "\u008FÚÆß÷_º#_D«")) || cell.EndsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
			{
				cell = cell.Remove(cell.Length - 4);
			}
			return cell;
		}

		/// <summary>
		/// Removes every span from an opening token through a closing token, skipping three
		/// characters from where the closing token starts. The closing search begins at the opening
		/// position. An opener without a closer, and everything after it, is kept because the loop
		/// breaks and appends the rest.
		/// </summary>
		private static string RemoveDelimitedBlocks(string html)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int i = 0;
			while (true)
			{
				int num = html.IndexOf(DecodeString("", "ç:\u008Aþ§ó"), i);
				if (num == -1)
				{
					break;
				}
				int num2 = html.IndexOf(DecodeString("", "ÚÄb«\u0092l"), num);
				if (num2 == -1)
				{
					break;
				}
				stringBuilder.Append(html.Substring(i, num - i));
				i = num2 + 3;
			}
			stringBuilder.Append(html.Substring(i));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// The cell is lower-cased and one token removed before testing. It needs conversion when
		/// it starts and ends with the given characters, or when it contains any of the four
		/// substrings.
		/// </summary>
		private static bool NeedsHtmlConversion(string cell)
		{
			cell = cell.ToLowerInvariant().Replace(DecodeString("\u00ADúí\u0098", "\u001FúI.d;p\u0014"), "");
			if (cell.StartsWith(DecodeString("T", "")) && cell.EndsWith(DecodeString("H", "É\u0011½Ý»ì\u009Enk1«ÑZm")))
			{
				return true;
			}
			if (cell.Contains(DecodeString("õ¥»à", "")) || cell.Contains(DecodeString("îµ\u0089Ù", "")) || cell.Contains(DecodeString("U\0I", "")) || cell.Contains(DecodeString("", "£tÎøR;±")))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// On a match, the three named groups are parsed and each is written as lower-case hex
		/// padded to two digits: 255, 0, 16 give "ff", "00", "10". A value above 255 yields three
		/// digits, because PadLeft never truncates. Without a match, the fallback plus a suffix is
		/// returned. The Regex is constructed anew on every call.
		/// </summary>
		public static string ToHexColor(string value, string fallback)
		{
			Regex regex = new Regex(DecodeString("", "\u0081l<\u001B'fø\u0013t}"));
			Match match = regex.Match(value.Trim());
			if (!match.Success)
			{
				return fallback + DecodeString("C", "");
			}
			int num = int.Parse(match.Groups[DecodeString("E", "\u00AD·\u0001°w \u0093åÐÎú")].Value);
			int num2 = int.Parse(match.Groups[DecodeString("$", "\u0018Lò\u000C\u0004\u00ADEÇ«")].Value);
			int num3 = int.Parse(match.Groups[DecodeString("L", "¬æM-Eqæ±ÃØ$µ")].Value);
			return DecodeString("\u0017", "\u0093¤Û Ò¯C") + Convert.ToString(num, 16).PadLeft(2, '0') + Convert.ToString(num2, 16).PadLeft(2, '0') + Convert.ToString(num3, 16).PadLeft(2, '0') + DecodeString("-", "·©\u000E¦¼Ì ¦");
		}

		/// <summary>
		/// True only when the XPath node exists and its inner HTML contains the substring.
		/// </summary>
		private static bool ContainsSpecialContent(HtmlDocument document)
		{
			HtmlNode htmlNode = document.DocumentNode.SelectSingleNode(DecodeString("ÚÓlns}", "¥\u0094øÂ¸OZ"));
			if (htmlNode != null && htmlNode.InnerHtml.Contains(DecodeString("", "V^\u00A0\u0011Zt¾4v¡Eº")))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For every descendant item of each matching list element, one of two markers is prepended
		/// unless one is already there. That check matters because Descendants also reaches items
		/// of nested lists, which would otherwise be marked once per enclosing list. The first
		/// marker is chosen when the item's attribute equals the value or any child has the class.
		/// </summary>
		private static bool AddTaskListMarkers(HtmlDocument document)
		{
			bool result = false;
			foreach (HtmlNode item in from element in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element)
									  where element.Name == DecodeString("ÕË", "NKG¿NìLtèSßÆ") && element.GetAttributeValue(DecodeString("%!5(\u0011", "¦!é\u0094_î6³\t\u0016("), "") == DecodeString("", "")
									  select element)
			{
				foreach (HtmlNode item2 in from element in item.Descendants().Where(node => node.NodeType == HtmlNodeType.Element)
										   where element.Name == DecodeString("KG", "\u0088\u000C\u0099øÛÂhÇ")
										   select element)
				{
					if (!item2.InnerHtml.StartsWith(_ArticleNewline) && !item2.InnerHtml.StartsWith(_ArticleCentered))
					{
						bool flag = item2.GetAttributeValue(DecodeString("dfzt1@BT[T#)", "\u0018\u0008ju"), "") == DecodeString("zgiF", "");
						bool flag2 = item2.ChildNodes.Any(node => node.HasClass(DecodeString("\t\u001B\u0015ç", "càBæ(c\u008C?\u009D")));
						item2.InnerHtml = ((flag || flag2) ? _ArticleNewline : _ArticleCentered) + item2.InnerHtml;
						result = true;
					}
				}
			}
			return result;
		}

		private static bool RemoveSelectedNodes(HtmlDocument document)
		{
			// SelectNodes returns null when nothing matches, so this reports a change only when at
			// least one node was removed.
			HtmlNodeCollection htmlNodeCollection = document.DocumentNode.SelectNodes(DecodeString("", ""));
			if (htmlNodeCollection != null)
			{
				foreach (HtmlNode item in htmlNodeCollection)
				{
					item.ParentNode.RemoveChild(item);
				}
				return true;
			}
			return false;
		}

		private static bool RemoveMarkedElements(HtmlDocument document)
		{
			// ToList takes a snapshot, so removing nodes from their parents does not disturb the
			// enumeration.
			List<HtmlNode> list = document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element && node.Name == DecodeString("cg\u007FK", "Ê\u0089\u00883á¤¯_\t\u00A0")).ToList();
			if (list != null)
			{
				foreach (HtmlNode item in list)
				{
					if (item.GetAttributeValue(DecodeString("42\u0004\u001F\0", "M¼xÔâ"), "") == DecodeString("^Ml-+?)\u0017\u000E\u0011\réèà", ""))
					{
						item.ParentNode.RemoveChild(item);
					}
				}
				return true;
			}
			return false;
		}

		private static bool RemoveAttributeFromElements(HtmlDocument document)
		{
			bool result = false;
			// For each element of one tag name that carries the tested attribute, an attribute is
			// removed from its collection and a change is reported.
			foreach (HtmlNode item in from element in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element)
									  where element.Name == DecodeString("È", "ýù\u0018¨ýö") && element.GetAttributeValue(DecodeString("\u0099nhcd", "¿i\u0081P5\u0004¸"), null) != null
									  select element)
			{
				item.Attributes.Remove(DecodeString("LZ\\78", "ÜxI\u0090&µ0À8uG?\u0092"));
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null when the node is absent, which makes ConvertHtml keep the whole document
		/// instead.
		/// </summary>
		private static string GetInnerContent(HtmlDocument document)
		{
			HtmlNode htmlNode = document.DocumentNode.SelectSingleNode(DecodeString("ØÑdbpb", "®Ø\u0016Zc¥\u008A"));
			if (htmlNode != null)
			{
				return htmlNode.InnerHtml;
			}
			return null;
		}

		private static string ReplaceMatchingText(string line)
		{
			// Replacement runs only when the helper reports a match, and then replaces every match
			// with one fixed character.
			if (__x_x___xx__x_x_x__x___.IsMatch(TextMatchRegex, line))
			{
				return TextMatchRegex.Replace(line, DecodeString("ì", ""));
			}
			return line;
		}

		private static string WrapMatches(string html)
		{
			// The first and last characters of each match are dropped and the inner text is
			// wrapped in two fixed four-character strings: a five-character match keeps its middle
			// three.
			return WrapRegex.Replace(html, delegate (Match match)
			{
				string input2 = match.Value;
				return DecodeString("s0\u0017Q", "r_³Ïwü\u0094Ó\u0002") + input2.Substring(1, input2.Length - 2) + DecodeString("»Ãß\u0089", "");
			});
		}

		private static string ReplaceShortMatches(string markdown)
		{
			// A match exactly two characters longer than _BlockArrowKey becomes a single
			// character; a match of any other length is deleted.
			return ShortMatchRegex.Replace(markdown, delegate (Match match)
			{
				string input = match.Value;
				if (input.Length - _BlockArrowKey.Length != 2)
				{
					return "";
				}
				return DecodeString("Ì", "\u000Fá\u0017¾¡IM¶Q~-¼");
			});
		}

		private static string EscapeLinkTargets(string markdown)
		{
			// Only group 2, the target, is altered: two characters in it are swapped for
			// TextSpaceConverted and HTTPreplacement. Group 1 is copied and fixed characters are
			// placed around both parts.
			return LinkRegex.Replace(markdown, delegate (Match match)
			{
				string text = match.Groups[2].Value;
				text = text.Replace(DecodeString("D", "\u00A0Aö\u0090ò¿¨"), TextSpaceConverted);
				text = text.Replace(DecodeString(":", ""), HTTPreplacement);
				return DecodeString("¹", "ÅÆ\u0088Í\u009DÝ\u000CO¸ì«¿\u009C}Õê\u0003¶") + $"{match.Groups[1]}" + DecodeString("¾Â", "$}/\u0013¤ø") + text + DecodeString("\u00A0", "Z5üüXî#");
			});
		}

		private static string ReplaceWithConstant(string markdown)
		{
			return ConstantRegex.Replace(markdown, delegate (Match match)
			{
				return DecodeString("89\n\u0007\u0004?", "¡8ÊmNT6Ý\u009BuP\u008A");
			});
		}

		private static string RewritePairedMarkers(string markdown)
		{
			// When group 2 captured text, groups 1 and 3 are joined by a fixed two-character
			// string; otherwise groups 4 and 6 are joined and group 5 is dropped. Group 2 itself
			// never reaches the output.
			return PairedMarkerRegex.Replace(markdown, delegate (Match match)
			{
				if (match.Groups[2].Length > 0)
				{
					return match.Groups[1].Value + DecodeString("Ð¾", "") + match.Groups[3].Value;
				}
				return match.Groups[4].Value + DecodeString("z\0", "|u7ü$Sz\u007Fp\u008BùÆ<¢Zl") + match.Groups[6].Value;
			});
		}

		private static string RewriteAltPairedMarkers(string markdown)
		{
			// Same group logic as RewritePairedMarkers, with a different joining string and
			// pattern.
			return AltPairedMarkerRegex.Replace(markdown, delegate (Match match)
			{
				if (match.Groups[2].Length > 0)
				{
					return match.Groups[1].Value + DecodeString("ûñ", "¨\u0088r\u0004Ó") + match.Groups[3].Value;
				}
				return match.Groups[4].Value + DecodeString("®¦", "4mA\u0010^-\u0086ÅØ") + match.Groups[6].Value;
			});
		}

		private static string RewriteGroupedSpans(string markdown)
		{
			return GroupedSpanRegex.Replace(markdown, delegate (Match match)
			{
				// Group 2 is dropped; groups 1, 3 and 4 are kept with fixed characters between and
				// around them.
				return DecodeString("s", "q½\u009FYæ\u0002d{") + match.Groups[1].Value + DecodeString("å", "dè\u008Eé\u00AD®m") + match.Groups[3].Value + DecodeString("¯Ñ", "") + match.Groups[4].Value + DecodeString("Ì", "|eh\u009B\u0001\u00A0n¬y");
			});
		}

		private static string RemoveLeftoverMarkup(string markdown)
		{
			return LeftoverRegex.Replace(markdown, "");
		}

		/// <summary>
		/// Each marker occurrence is replaced by prefix. A newline is inserted before it unless it
		/// starts the text or already follows '\n', and a space after it unless the next character
		/// is a space or the text ends. Text "ab", marker, "cd" becomes "ab\n" + prefix + " cd".
		/// </summary>
		private static string BreakBeforeMarker(string text, string marker, string prefix)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num;
			for (int i = 0; i < text.Length; i = num)
			{
				int num2 = text.IndexOf(marker, i);
				if (num2 == -1)
				{
					stringBuilder.Append(text.Substring(i));
					return stringBuilder.ToString();
				}
				stringBuilder.Append(text.Substring(i, num2 - i));
				if (num2 != 0 && text[num2 - 1] != '\n')
				{
					stringBuilder.Append('\n');
				}
				stringBuilder.Append(prefix);
				num = num2 + marker.Length;
				if (num < text.Length && text[num] != ' ')
				{
					stringBuilder.Append(' ');
				}
			}
			return stringBuilder.ToString();
		}

		private static string RewriteEmbeds(string markdown)
		{
			return EmbedRegex.Replace(markdown, delegate (Match match)
			{
				// Group 6 is written twice, once after group 2's text and once before the closing
				// string.
				string value = match.Groups[2].Value;
				string value2 = match.Groups[6].Value;
				return DecodeString("\u0090ó\u0082", "µú(ò³\u000C\u008B4*Ñ¾lþ") + value + DecodeString("Þ¢ùìëÖÞ\u008E\u0094í\u00A0½°ð\u009C\u0083\u0086\u008Ewku9}JA\u001CL(g", "") + value2 + DecodeString("", "") + value2 + DecodeString("\u0002", "I·tµ<¢\u0080");
			});
		}

		private static string NormalizeBreaks(string html)
		{
			return BreakRegex.Replace(html, DecodeString("Çax/", "ãyNP·h\u0097cÐ å&"));
		}

		private static string ReplaceWithFixedMarkup(string html)
		{
			return FixedMarkupRegex.Replace(html, delegate (Match match)
			{
				return DecodeString("ú¯¦åè", "");
			});
		}

		private static string AppendWidthPadding(string html)
		{
			return WidthRegex.Replace(html, delegate (Match match)
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (int.TryParse(match.Groups[1].Value, out var result))
				{
					// Integer division gives one two-character string per full 30 of the captured
					// number: 95 adds three, 29 adds none, and a non-numeric capture adds none.
					int num = result / 30;
					for (int i = 0; i < num; i++)
					{
						stringBuilder.Append(DecodeString("×Ð", ""));
					}
				}
				// Matches starting with the four-character prefix are returned unchanged; all
				// others get the padding appended.
				return (!match.Value.StartsWith(DecodeString("6}q?", ""), StringComparison.OrdinalIgnoreCase)) ? (match.Value + stringBuilder?.ToString()) : match.Value;
			});
		}
	}
}
