/*
 * Converts an HTML string to Markdown in three stages. First, HtmlAgilityPack passes edit the
 * parsed DOM. Next, a chain of string and regex rewrites prepares the HTML, and ReverseMarkdown,
 * with custom tag converters, produces Markdown. Last, further regex passes and a line-by-line
 * pass reshape that Markdown. ConvertToMarkdown drives the sequence, and its steps must keep their
 * order because markers and placeholders inserted by earlier steps are consumed by later ones.
 * Literal strings and patterns come from Decode, a per-character XOR, and the patterns are
 * compiled once into static fields. ProcessLine rewrites each output line using its neighbours and
 * calls back into ConvertToMarkdown for table cells that still hold markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using ReverseMarkdown;

using TableSyntax = Ixlerio.Markdown.MarkdownHelper;
using __xxx_xx______x____xx__x = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_.ByPassTagConverter;
using _x_____x_x___x___x__x___ = Ixlerio.Converters.ClassAwareStrongConverter;
using ___x_x_xxxx___x_xxx_x_x = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using ___xxxx__x_x_x___x_x_xx = Ixlerio.Converters.ClassAwarePreConverter;
using _x__xx_xx___xx__x__x___ = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using _xx__xx___xx_xxxxx_x_x = Ixlerio.Converters.ClassAwareCodeConverter;
using _xx__x__xx_xxxx__x_x_x_ = Ixlerio.Converters.ClassAwareDivConverter;
using ___xxx_x___x_xxxxxxx__x = Ixlerio.Converters.ClassAwareLinkConverter;
using ____xxxx___xxx_xx____xxx = Ixlerio.Converters.PandocStyleTableConverter;
using __xxxxx___xxxx__xx_x_x_x = Ixlerio.RegexHelper;

namespace Ixlerio._x_xx_xxxx__xxx___xxx_
{
	/// <summary>
	/// Has no mutable state: every field is static readonly and set once during type
	/// initialization, so calls share only these values and the compiled Regex objects.
	/// </summary>
	public static class
	HtmlToMarkdown
	{
		/// <summary>
		/// The three flags are passed unchanged to ProcessLine and, through it, to nested
		/// conversions of table cells, so one call can recurse. useIndentation also enables
		/// AddIndentation and selects the code converter, while extendedMode only reaches the code
		/// converters and ProcessLine.
		/// </summary>
		public static string
		ConvertToMarkdown(
			string
			value,
			bool
			preserveBreaks,
			bool
			useIndentation,
			bool
			extendedMode
		){
			// Everything from the first NUL character onward is discarded before parsing, so
			// "ab\0cd" is handled as "ab".
			if( value.IndexOf('\0') != -1 )
			{
				value = value.Remove( value.IndexOf('\0') );
			}

			
			HtmlDocument doc = new HtmlDocument();

			doc.LoadHtml(value);


			// Read before any DOM edit, so the test sees the input as given; its result is used
			// only for the last replacement.
			bool
			hasMarker = HasMarker(doc);

			// Each DOM pass reports whether it edited the tree; |= keeps every later pass running
			// even after one has reported a change.
			bool
			changed = 
			MarkListItems(doc);


			changed |= RemoveTaggedElements(doc);
			
			changed |= 
			RemoveSelectedNodes(doc);

			changed |= 
			StripAttributes(doc);

			// ExtractInnerHtml runs after the DOM passes, so the inner HTML it returns already
			// carries their edits. When its node exists, that inner HTML is used instead of
			// serializing the whole document.
			string
			new_imgs = 
			ExtractInnerHtml(doc);

			if( new_imgs != null  )
			{
				value = new_imgs;
			}
			else 
			if( changed)
			{
				// The document is serialized again only when a pass edited it; otherwise the
				// NUL-truncated input string is kept.
				value =
				SaveToString(doc);
			}

			value =
			Strip(value);

			value =
			WrapMatches(value);

			// With preserveBreaks, a literal is swapped for BreakMarker before conversion so that
			// it survives ReverseMarkdown; after conversion the marker is removed or replaced
			// again.
			if(preserveBreaks)
			{
				value = value.Replace(
					Decode("\u000BN{j=8\u0012\u0018TJRôµ\u0098", "O\u007FE#`¨\u008D8"),
					BreakMarker
				);

				value = value.Replace(
					Decode("", "4¤UÏUq\u0094"),
					Decode("!FY\u000C3", "")
				);
			}


			value =
			ReplaceDirect(value);

			value =
			Substitute(value);


			if(useIndentation)
			{
				value =
				AddIndentation(value);	
			}

			// These plain replacements run in sequence, and each one sees the output of the one
			// before, so reordering them can change the result.
			value =
			value.Replace(
				Decode("\0!8oRc\u0013\u0001J", "0\u00ADnï\u0010ôp[Ùq©"),
				Decode("ûÄuk0", "3J\u001DW\u0091q")
			);


			value =
			value.Replace(
				Decode("±öé\u009C£\u008CØÒû", "¥1Âó\u0008C/½ø\u0097Ð"),
				Decode(")\u0016^T\u0001", "ì¡â±")
			);

			value =
			value.Replace(
				Decode("", ""),
				Decode("º¢á÷\u009C", "âM¬©ªÂ]\u001B\u0006\u000C\u0082") + InlineMarker + Decode("Ú", "XQè>Ò\u000CE®\u0099ð")
			);

			value = 
			value.Replace(
				Decode("RZ\u0013ï´\u009B", "K³\u009AÔXÏI]¶"),
				Decode("@¬åý¦", "") + InlineMarker + Decode("½", "y\u008C,\u0085R")
			);

			value =
			value.Replace(
				Decode("u$6<\t\tM", ""),
				InlineMarker + Decode(")hBH]]\u0001", "X)ÀÒl")
			);

			value =
			value.Replace(
				Decode("F®üîôñÁ\u0095", "s¿mÙ\u0097kÓ\u009E"),
				Decode("7=mAEBP\u0002", "") + InlineMarker
			);

			value =
			value.Replace(
				Decode("ÍÙ-*Lg}JD\u007FWK#>\u0016:\u0011\u000C]Z@", ""),
				Decode("RM\u0017l\n=74\n%\u001D\råôÌôïÆ\u0087\u009CÆ", "TÒ\u0090t J\u001Ba<\\ù·_±ß¾Àáì")
			);

			// Cuts out delimited blocks before conversion; RemoveDelimitedBlocks describes how an
			// opener without a closer is handled.
			value 
				=RemoveDelimitedBlocks(value);


			// Создание конфигурации с параметром UnknownTags
			var config = 
			new ReverseMarkdown.Config
			{
				UnknownTags = 
				ReverseMarkdown.Config.UnknownTagsOption.Bypass,
				GithubFlavored = true,
				RemoveComments = true,
				SmartHrefHandling = true
			};

			// Converters registered below replace ReverseMarkdown's handling of the named tags on
			// this instance only. Tags it does not know are bypassed with their content kept, per
			// UnknownTags in config.
			var converter = 
			new Converter(config);


			converter.
			Register(
				Decode("II^@H", ""),
				new __xxx_xx______x____xx__x(converter)
			);


			converter.Register(
				Decode("Í°®", "dcì\n\u0082\u0005}Ö²eþ\u0081ò"),
				new _x_____x_x___x___x__x___(converter)
			);


			converter.
			Register(Decode("\u001F\u0006\n", "g\u009BC&Û\u001D"),
			new ___x_x_xxxx___x_xxx_x_x(converter)
			);
			
			converter.
			Register(Decode("\u0090", "I¡Õ%\r5\u000F8\u0088P"),
			new ___xxxx__x_x_x___x_x_xx(converter)
			);

			// One of two code converter classes is registered for the same tag depending on
			// useIndentation; both receive extendedMode.
			if(useIndentation)
			{
				converter.Register(
					Decode("=%=\r", "5\u008Aï\u009E¶\r¹Ås="),
					new _x__xx_xx___xx__x__x___(converter, extendedMode)
				);
			}
			else 
			{
				converter.Register(
					Decode("T^TR", "p\u009D\u001Dû1üIj"),
					new _xx__xx___xx_xxxxx_x_x(converter, extendedMode)
				);
			}

			
			converter.Register(
					Decode("ª§¶", "[p9¾vÕÄ)Mt2\u0088\u0007"),
					new _xx__x__xx_xxxx__x_x_x_(converter)
			);


			converter.Register(
				Decode("~xWM^_", ""),
				new ___xxx_x___x_xxxxxxx__x(converter)
			);


			// The table converter gets a separate Converter built from the same config, so the
			// custom registrations made on converter above do not apply inside it.
			converter.Register(
					Decode("zc}", ""),
					new ____xxxx___xxx_xx____xxx(
						new Converter(config)
					)
				);
				
			string
			markdown =
			converter.Convert(value);

			if(preserveBreaks)
			{
				// Pairs made of the literal followed by BreakMarker are removed first, so only
				// markers not preceded by that literal reach the second replacement.
				markdown = markdown.Replace(
					Decode("Fãú±", "D\u00ADI?ÕÎ\u0082")
						+ BreakMarker, ""
				);
				markdown = 
				markdown.Replace(
					BreakMarker,
					Decode("\n", "")
				);
			}



			// Итоговый результат
			markdown = markdown.Replace(
				Decode("\u0086~*#WnBC_vP2('\u0019\u0003\u001A\u0015ZSû", ""),
				Decode("", "")
			);


			markdown =
			markdown.Replace(
				Decode("Ä°¨¦_!", ""),
				Decode("\u0010cbn", "p\u0016éÀu")
			);


			// Entities are decoded only after conversion, so the characters they yield are never
			// parsed as HTML but are seen by the regex passes that follow.
			markdown =
			System.Net.WebUtility.
				HtmlDecode(markdown);

			markdown =
			markdown.Replace(
				Decode("rj", "\u0086\u0080¹m;"),
				Decode("J", "")
			);

			markdown =
			markdown.Replace(
				Decode("OC", ""),
				Decode("f", ")#!þN\u009CmL")
			);

			// ProtectGroupContent puts placeholders into matched content before the split passes.
			// PlaceholderOne is replaced after SplitFirst, so what it covers is hidden from
			// SplitFirst only. PlaceholderTwo stays through SplitSecond as well.
			markdown = ReplaceFixed(markdown);

			markdown = ProtectGroupContent(markdown);

			markdown = SplitFirst(markdown);

			markdown = markdown.Replace(
				PlaceholderOne, Decode("Ø", "\u000Eµ^Óc\u0010Æ7¥")
			);


			markdown = SplitSecond(markdown);

			markdown = 
			markdown.Replace(
				PlaceholderTwo, Decode("f", "ìú\tH\\á\u008DE")
			);

			markdown = 
			ReplaceBlankRuns(markdown);


			markdown = 
			RebuildTriples(markdown);

			markdown = 
			ExpandPairs(markdown);


			markdown = 
			Cleanup(markdown);


			markdown = 
			FixUnbalancedLines(markdown);
			
			List<string>
			i_markdown_lines = 
			markdown.Split('\n')
			.ToList();

			for(int i=0; i<i_markdown_lines.Count; i++)
			{
				string
				line = i_markdown_lines[i];

				if(
					line.StartsWith(Decode("U", "´Õ³êÞàØ¡"))
					&&
					!line.EndsWith(Decode("\u0008", ""))
				){
					for(int j=i+1; j<i_markdown_lines.Count; j++)
					{
						string
						next = i_markdown_lines[j];

						if(
							next.StartsWith(Decode("p", "\u0003ü]®sÏ9µ\u0084É"))
						){
							break;
						}

						if(
							next.EndsWith(Decode("$", ""))
						){
							StringBuilder
							joined = 
							new StringBuilder();

							joined.Append(line);

							for(int k=i+1; k<=j; k++)
							{
								joined.Append(i_markdown_lines[k]);
							}

							i_markdown_lines[i] =
							joined.ToString();

							// RemoveRange(i+1, j-i) drops exactly the lines just appended, so the
							// outer loop continues with the line after the merged block.
							i_markdown_lines.RemoveRange(i+1, j-i);

							break;
						}
					}
				}
			}


			StringBuilder
			markdown_op =
			new StringBuilder();

			// ProcessLine receives the unprocessed neighbours from the list, which it uses to tell
			// a lone table row from one inside a table. A separator literal is appended after
			// every line kept.
			for(int i=0; i<i_markdown_lines.Count; i++)
			{
				string
				item = i_markdown_lines[i];

				// Only an empty first line is dropped; empty lines anywhere else are processed and
				// kept.
				if(!(i==0 && item.Length==0))
				{
					string
					before = 
					i>0 ?
					i_markdown_lines[i-1] : "";


					string
					after = 
					i < i_markdown_lines.Count-1 ?
					i_markdown_lines[i+1] : "";


					item = ProcessLine(
						item,
						before, after,
						preserveBreaks,
						useIndentation,
						extendedMode
					);

					markdown_op.Append(item);
					markdown_op.Append( Decode("¿", "§àÀlµ\u0097·") );
				}
			}

			// Counts trailing '\n' characters so they can be removed in one call; the loop stops
			// at index 1, so the first character is never counted.
			int 
			trim = 0;


			for(int k=markdown_op.Length-1
				;k>0;
				k--
			){
				if(
					markdown_op[k] != '\n'
				){
					break;
				}

				trim++;
			}


			if(trim>0)
			{
				markdown_op.Remove(
					markdown_op.Length - trim,
					trim
				);
			}

			string
			final =
			markdown_op.ToString();

			// Moves each occurrence of the two leading tokens, one token after the other, to the
			// start of its own line with its replacement text.
			final = 
			PutOnOwnLine(
				final,
				LeadingTokenOne,
				Decode("+", "")
			);

			final = 
			PutOnOwnLine(
				final,
				LeadingTokenTwo,
				Decode("\"", "")
			);


			final =
			ShortenMatchEndings(
				final
			);


			final =
			final.Replace(
				Decode("v\u0089\u0080¼µ²¬", "]³¼®\nSÊÜ±\u0095\u0089\u0096!aV8"),
				Decode("", "äÓ&®R\u008A")
			);


			// Applied only when HasMarker found its marker in the input and the JoinFencedBlocks
			// setting is on.
			if(
				hasMarker &&
				Ixlerio.MarkdownSettings
					.JoinFencedBlocks
			){
				final = 
				final.Replace(
					Decode("¤¿", "\u0016ãµþ"),
					Decode("\u000F", "-y²«u¿I\u0002")
				);
			}


			return final;
		}

		/// <summary>
		/// Returns a string as long as text, in which character i is XORed with
		/// ((key[0]+key[1]+key[2]+key[3]) + 7*i) % 255, so only the low eight bits change. For a
		/// key whose first four characters sum to 400, character 0 is XORed with 145 and character
		/// 2 with 414 % 255 = 159. Only the first four key characters are read, and applying it
		/// twice with one key gives the input back.
		/// </summary>
		private static string
		Decode(string text, string key) =>
			new string(
				text.ToCharArray()
				.Select((c, i) => (char)(c ^ (((char)(key[0] + key[1] + key[2] + key[3]) + i * 7) % 255)))
				.ToArray()
			);


		private static readonly string
		BreakMarker =
			Decode("", "");

		/// <summary>
		/// Written into list items by MarkListItems and detected by ProcessLine, which tests it
		/// before UncheckedMarker.
		/// </summary>
		private static readonly string
		CheckedMarker = 
			Decode("DK3ZHBM^^,2\u00120:\u0005\u0006\u0011\u001FÏèâüû×\u008Dóú", "\u0088kÒ=\u009B");

		private static readonly string
		UncheckedMarker = Decode("", "");

		internal static readonly string
		LeadingTokenOne =
			Decode("", "\u0006ÚxBG");

		internal static readonly string
		LeadingTokenTwo =
			Decode("", "");
		
		/// <summary>
		/// Inserted by the pre-conversion replacements; ReplaceBlankRuns compares match lengths
		/// against its length.
		/// </summary>
		private static readonly string
		InlineMarker = Decode("", "\u0086ÓO\u007FÙcð");
		
		public static readonly string
		PlaceholderOne = Decode("", "\u0089ÖÆ3cDÒèCÉK");
		
		public static readonly string
		PlaceholderTwo = Decode("", "\u001BAÇþ\u0015¡n");

		/// <summary>
		/// Static fields initialize in textual order, so each pattern string must stay declared
		/// above the Regex built from it. A pattern moved below would still be null when its Regex
		/// is constructed.
		/// </summary>
		private static readonly string StripPattern=
		Decode("", "Q-\u0099kxº?V\u0095Ò");

		/// <summary>
		/// Compiled once and shared by all calls; Multiline lets ^ and $ match at every line break
		/// inside the string.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex
		StripRegex =
			new System.Text.RegularExpressions.Regex(
				StripPattern,
				System.Text.RegularExpressions.RegexOptions.IgnoreCase |
				System.Text.RegularExpressions.RegexOptions.Multiline |
				System.Text.RegularExpressions.RegexOptions.Compiled
			);

		private static readonly string
		EndingPattern =
		Decode("", "³9\u001A¾\"Ö\u0090ß");

		private static readonly System.Text.RegularExpressions.Regex EndingRegex =
			new System.Text.RegularExpressions.Regex(
				EndingPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Multiline |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		LinePattern = 
		Decode("", "\u0095\t$ÉË");

		private static readonly System.Text.RegularExpressions.Regex LineRegex =
			new System.Text.RegularExpressions.Regex(
				LinePattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);
		
		private static readonly string
		WrapPattern = 
		Decode("ø\u0097¡ó»»\u0099Ôß .4>\n\u000Cr\u001A\u0001|\u0014\u000E8$\u001A\u0010\nVß¢¸¨¤ù\u0082èæ¶éìòøÂÌØÒ]'2)C{KIE=9c\u0008wJ@1P@¼ÖÈìÿ\u0081\u008F\u008Då\u0099»þ\u0087Ë³³\u0081\u00A0,3O4\u0008\u0003tjJ\u0019cmc;;\u0019X!©ÑÍïÂ\u008FñÇ\u0091üö", "");


		private static readonly System.Text.RegularExpressions.Regex WrapRegex = 
			new System.Text.RegularExpressions.Regex(
				WrapPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		BlankPattern =
		Decode("", "4»ÉÜ\u0093%");

		private static readonly System.Text.RegularExpressions.Regex BlankRegex = 
			new System.Text.RegularExpressions.Regex(
				BlankPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);
			
		private static readonly string
		GroupPattern = 
		Decode("ÜÜ¦ÎÂÿÄíåâìòý\u0087¿µØß¥XQzG\u000Bt\u001A\u0008\u0017\u0019e", "");
		
		/// <summary>
		/// Has no IgnoreCase, unlike most patterns here, so it matches case exactly;
		/// ProtectGroupContent reads its groups 1 and 2.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex GroupRegex = 
			new System.Text.RegularExpressions.Regex(
				GroupPattern, 
				System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		FixedPattern = 
		Decode("Ñ¾Á\u0098ÉÀåþîñýñ\u0098ÙÝ\u0085|Xu&0^\u0003\u0019d\u0003$?\u0008eKVT", "");

		private static readonly System.Text.RegularExpressions.Regex FixedRegex = 
			new System.Text.RegularExpressions.Regex(
				FixedPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Multiline |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		FirstSplitPattern = 
		Decode("", "Äß\u0003òÇb");

		private static readonly System.Text.RegularExpressions.Regex FirstSplitRegex = 
			new System.Text.RegularExpressions.Regex(
				FirstSplitPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		SecondSplitPattern = 
		Decode("", "");

		private static readonly System.Text.RegularExpressions.Regex SecondSplitRegex = 
			new System.Text.RegularExpressions.Regex(
				SecondSplitPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		TriplePattern = 
			Decode("\u0003\r\u0005afg\t\u0007K1/$\"Û§«²\u008AõÞ\u009E\u0096\u009E\u0092\u008F\u0081¼ÂÐß¡XP;2zvsXam\u0016xfI;G", "Ut\rTn");


		/// <summary>
		/// Matches case exactly; RebuildTriples uses its groups 1, 3 and 4.
		/// </summary>
		private static readonly System.Text.RegularExpressions.Regex TripleRegex = 
			new System.Text.RegularExpressions.Regex(
				TriplePattern,
				System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		CleanupPattern = 
		Decode("Ñ]f'Ja\u0004\u0014\u0008\u0006mjc\u007Ff\\JNQTÚñ½", "T5\u0014\\ô¹º,Af\u0093");

		private static readonly System.Text.RegularExpressions.Regex CleanupRegex = 
			new System.Text.RegularExpressions.Regex(
				CleanupPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		PairPattern = 
		Decode("\u0097\u009D\u0093õ\u0086\u009E·Ù«¥.VJGLrm\u001D\u0017\u0018\u0010{r\t\u001C\u001B\u0006GØ¤Î¶ÜÏÚÁÌ°ð\u008D÷\u0083ÉÄÜ\u0082l\u007FemC\u0008OQgm5' )9B\n\u0015ôüúôø\u008AÈÝÔ\u009Cèæ¢½\u0097\u0089\u0099¤?q3iyNHT\\cid}s>:Z^\"¬", "\u008BJ½,Ë0¤\u009AU");

		private static readonly System.Text.RegularExpressions.Regex PairRegex = 
			new System.Text.RegularExpressions.Regex(
				PairPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		DirectPattern =
		Decode("", "yC\u0090\u008AÈ");

		private static readonly System.Text.RegularExpressions.Regex DirectRegex = 
			new System.Text.RegularExpressions.Regex(
				DirectPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);
		
		private static readonly string
		SubstitutePattern =
		Decode(":%BUrF\u0016\u0018j\rw\u0002YS]S½´ËÉÂËñ\u009A", "NX\\\u000F¢");

		private static readonly System.Text.RegularExpressions.Regex SubstituteRegex = 
			new System.Text.RegularExpressions.Regex(
				SubstitutePattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);

		private static readonly string
		IndentPattern = Decode("", "");

		private static readonly System.Text.RegularExpressions.Regex IndentRegex = 
			new System.Text.RegularExpressions.Regex(
				IndentPattern, 
				System.Text.RegularExpressions.
					RegexOptions.IgnoreCase |
					System.Text.RegularExpressions.
					RegexOptions.Compiled
			);


		private static string
		Strip(string text)
		{
			return StripRegex.Replace(text, "");
		}


		/// <summary>
		/// Writes the document to memory as UTF-8 and reads it back. The Seek is needed because
		/// writing leaves the position at the end, where ReadToEnd would return an empty string.
		/// </summary>
		public static string
		SaveToString(HtmlDocument doc)
		{
			using(MemoryStream stream = new MemoryStream())
			{
				doc.Save(stream, Encoding.UTF8);

				stream.Seek(0L, SeekOrigin.Begin);

				using(StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}


		/// <summary>
		/// Only lines with an odd number of pattern matches are changed. Such a line loses one
		/// leading character when it starts with the single-character literal but not the
		/// two-character one, and likewise one trailing character. Lines are split on '\n' but
		/// joined with a literal from Decode.
		/// </summary>
		private static string
		FixUnbalancedLines(string text)
		{
			string[] lines = text.Split('\n', StringSplitOptions.None);

			for(int i=0; i<lines.Length; i++)
			{
				string
				line = lines[i];

				if(Regex.Matches(line, Decode("¿", "")).Count % 2 != 0)
				{
					if(
						line.StartsWith(Decode("s", "3Ó\u0012ù\u00A0\u0008±Ë")) &&
						!line.StartsWith(Decode("ry", "\u0011_ÃÝ¼TÀ\u0018ØÇó\u001C-,t"))
					){
						line = line.Substring(1);
					}

					if(
						line.EndsWith(Decode("ú", "\t)zíß´\u0085\u009B")) &&
						!line.EndsWith(Decode("jq", "\u009A\u000735"))
					){
						line = line.Substring(0, line.Length - 1);
					}
				}

				lines[i] = line;
			}

			return string.Join(Decode("Ð", "ã\u000C\u0092X\u000C\u0091"), lines);
		}


		/// <summary>
		/// Cuts the three characters that come before the last two of each match. For "abcdefghij",
		/// Remove(5) leaves "abcde" and Substring(8) adds "ij", giving "abcdeij". Matches must be
		/// at least five characters long.
		/// </summary>
		private static string
		ShortenMatchEndings(string text)
		{
			return EndingRegex.Replace(text, match =>
			{
				string
				found = match.Value;

				return found.Remove(found.Length - 5) + found.Substring(found.Length - 2);
			});
		}


		/// <summary>
		/// Returns a prefix plus the remaining text. Leading spaces, list nesting, task markers and
		/// some openers are consumed from line and emitted as prefix; headings are re-indented and
		/// table rows are rebuilt cell by cell. before and after are used only to spot a table row
		/// that stands alone; nested calls for cell parts pass null for both.
		/// </summary>
		private static string
		ProcessLine(
			string line,
			string before,
			string after,
			bool preserveBreaks,
			bool useIndentation,
			bool extendedMode
		){
			StringBuilder
			prefix = new StringBuilder();

			if(line == Decode("ÂÏÜÝ/", ""))
			{
				line = Decode("D]Z", "gÃý@ª+\u00ADü¢");
			}

			if(
				line.StartsWith(Decode("ÎÕÜ", ""), StringComparison.OrdinalIgnoreCase) &&
				line.Length > 3
			){
				line =
				Decode("X_&", "") +
				line.Substring(3).Replace(Decode("¢", "^I½]eS\u008B"), "");
			}

			int
			cellCount;

			// Only lines that are not table rows get the inline rewrites and have their leading
			// spaces moved into prefix.
			if(!TableSyntax.IsTableRow(line, out cellCount))
			{
				line = ReplaceIfMatches(line);

				// Searches case-insensitively for a four-character token and repeats the search
				// after each edit. The token becomes one character when it sits inside a word,
				// with non-whitespace on both sides, and is deleted at a word edge or a line end.
				// For example, "aXXXXb" keeps a replacement between a and b, while "XXXX b" loses
				// the token outright.
				for(
					int index = line.IndexOf(Decode("_\u0008\u0003F", "\u0091Æh¢t\u0093{¯ï9"), StringComparison.OrdinalIgnoreCase);
					index != -1;
					index = line.IndexOf(Decode("f\u0003\u001AQ", "\u00ADM\u0001^Ûæåy_RI"), StringComparison.OrdinalIgnoreCase)
				){
					int previous = index - 1;
					int next = index + 4;

					bool atStart = false;
					bool atEnd = false;

					if(
						previous < 0 ||
						WelreLio.Text.CharacterClasses.IsWhitespace(line[previous])
					){
						atStart = true;
					}

					if(
						next >= line.Length ||
						WelreLio.Text.CharacterClasses.IsWhitespace(line[next])
					){
						atEnd = true;
					}

					bool inside = !atStart && !atEnd;

					line =
					line.Substring(0, index) +
					(inside ? Decode("ö", "èý¡Nx") : "") +
					line.Substring(index + 4);
				}

				// Each full run of four spaces becomes a tab, a remainder of two or three stays as
				// spaces, and a lone leftover space is dropped. For example, 10 spaces give two
				// tabs and two spaces, and 5 spaces give one tab. Counting stops at the first
				// non-space, tabs included.
				int position = 0;
				int spaces = 0;

				for(; position < line.Length; position++)
				{
					if(line[position] != ' ')
					{
						break;
					}

					spaces++;

					if(spaces == 4)
					{
						prefix.Append('\t');
						spaces = 0;
					}
				}

				if(spaces > 1)
				{
					for(; spaces > 0; spaces--)
					{
						prefix.Append(' ');
					}
				}

				line = line.Substring(position);
			}

			// After a two-character list opener, each further two-character nesting token adds one
			// unit to prefix and one to depth. offset then skips the opener and the tokens, so
			// depth 2 gives offset 6. A task marker that follows is consumed and emitted as one of
			// two prefixes; otherwise a plain prefix is added.
			if(line.StartsWith(Decode("ÎÊ", "v÷¼¸õõ¶\u0007¯à\u0008"), StringComparison.OrdinalIgnoreCase))
			{
				int depth = 0;
				int offset = 0;

				// pos + 2 < line.Length requires at least one character after a token, so a token
				// ending the line is not counted.
				for(int pos = 2; offset + pos + 2 < line.Length; pos += 2)
				{
					if(line.Substring(offset + pos, 2) != Decode("ùû", "µ\u008BÎÄH¦X\u0082<Ä"))
					{
						break;
					}

					depth++;
					prefix.Append(Decode("l", "dß\u0089\u0097¾"));
				}

				offset += 2 + depth * 2;

				string
				rest = line.Substring(offset);

				if(rest.StartsWith(CheckedMarker))
				{
					offset += CheckedMarker.Length;
					prefix.Append(Decode("\u0092à", ",y\\·xñ"));
				}
				else
				if(rest.StartsWith(UncheckedMarker))
				{
					offset += UncheckedMarker.Length;
					prefix.Append(Decode("\u000C\u0008", "e`òhHüxô_Á?áú"));
				}
				else
				{
					prefix.Append(Decode("\u0003\u0010", "ëw>\u0087h«÷"));
				}

				line = line.Substring(offset);
			}

			// The lengths passed to Substring match the seven- and two-character openers, which
			// are replaced by shorter prefix text.
			if(line.StartsWith(Decode(".mcqH\u0010\u0012", "\u0017>?s\\Ñ"), StringComparison.OrdinalIgnoreCase))
			{
				prefix.Append(Decode("¶\u0083", "ì%\u0019qI"));
				line = line.Substring(7);
			}

			if(line.StartsWith(Decode("ÕI", "Ø\u0096+Ç\u0081G"), StringComparison.OrdinalIgnoreCase))
			{
				prefix.Append(Decode("¡²", "Ã\u0007õÊ\u00028-\u000C"));
				line = line.Substring(2);
			}

			// For a heading line, GetHeadingIndent reads the text after the first level + 1
			// characters. When it reports a positive indent count, the line is rebuilt as that
			// many two-character units, level '#' characters, a separator and the returned text.
			int
			level = TableSyntax.GetHeadingLevel(line);

			if(level > 0)
			{
				string
				text;

				int
				count = TableSyntax.GetHeadingIndent(line.Substring(level + 1), out text);

				if(count > 0)
				{
					StringBuilder
					heading = new StringBuilder();

					for(int i=0; i<count; i++)
					{
						heading.Append(Decode("\u0005b", "\u0089\u001B=Yn!\u0095"));
					}

					heading.Append(new string('#', level) + Decode("\u0089", ""));
					heading.Append(text);

					line = heading.ToString();
				}
			}

			// The check runs again on the rewritten line; cellCount is only an out target and is
			// not read.
			if(TableSyntax.IsTableRow(line, out cellCount))
			{
				// A row with no table row directly above or below gets an extra prefix literal.
				if(
					!TableSyntax.IsTableRow(after, out cellCount) &&
					!TableSyntax.IsTableRow(before, out cellCount)
				){
					prefix.Append(Decode("¿¶Û", "É¶¾\u0084¶"));
				}

				// Stopping one segment short of the end discards any text after the last pipe, and
				// the segment before the first pipe is replaced by a single literal. For "|a| b |"
				// the segments are "", "a", " b " and "", so the row is built from "a" and "b".
				string[]
				cells = line.Split(new char[]{'|'}, StringSplitOptions.None);

				StringBuilder
				row = new StringBuilder();

				for(int i=0; i<cells.Length-1; i++)
				{
					if(i == 0)
					{
						row.Append(Decode("Ç", "\u0012~!\n$Å\u0084"));
					}
					else
					{
						string
						cell = cells[i].Trim();

						// A cell that still looks like markup goes through a full nested
						// ConvertToMarkdown. Any other cell is split on a separator, each part
						// goes through ProcessLine, and the parts are rejoined with
						// TableSyntax.CellBreak.
						if(NeedsConversion(cell))
						{
							cell =
							ConvertToMarkdown(cell, preserveBreaks, useIndentation, extendedMode)
							.Replace(Decode("\u0083", "x=Yzr¾\u008E¢\u009E>¸\u000Cô"), TableSyntax.CellBreak);
						}
						else
						{
							string[]
							parts = cell.Split(new string[]{Decode("\n_6u", "¥\u0091\rñ/¯»")}, StringSplitOptions.None);

							for(int k=0; k<parts.Length; k++)
							{
								parts[k] = ProcessLine(parts[k], null, null, preserveBreaks, useIndentation, extendedMode);
							}

							cell = string.Join(TableSyntax.CellBreak, parts);
						}

						cell = TrimBreaks(cell);

						// A single non-overlapping Replace halves runs rather than collapsing
						// them, so three CellBreaks in a row become two and four become two.
						cell = cell.Replace(
							TableSyntax.CellBreak + TableSyntax.CellBreak,
							TableSyntax.CellBreak
						);

						row.Append(cell);
						row.Append(Decode("\u009F", ""));
					}
				}

				line = row.ToString();
			}

			return prefix.ToString() + line;
		}


		/// <summary>
		/// Repeatedly strips a four-character literal or TableSyntax.CellBreak from both ends. Each
		/// match cuts exactly four characters, so this assumes CellBreak is four characters long.
		/// </summary>
		private static string
		TrimBreaks(string text)
		{
			while(
				text.StartsWith(Decode("\\\u0005\u001CK", "")) ||
				text.StartsWith(TableSyntax.CellBreak)
			){
				text = text.Substring(4);
			}

			while(
				text.EndsWith(Decode("<e|+", "j$3>7ã")) ||
				text.EndsWith(TableSyntax.CellBreak)
			){
				text = text.Remove(text.Length - 4);
			}

			return text;
		}


		/// <summary>
		/// Copies text while cutting each span from a four-character opener through the next
		/// three-character closer, closer included. The closer is searched from the opener's own
		/// index. An opener with no closer after it ends the loop, so it and all text after it are
		/// kept.
		/// </summary>
		private static string
		RemoveDelimitedBlocks(string text)
		{
			StringBuilder
			result = new StringBuilder();

			int start = 0;

			while(true)
			{
				int open = text.IndexOf(Decode("\r\u0019\u0012k", ""), start);

				if(open == -1)
				{
					break;
				}

				int close = text.IndexOf(Decode("\u0098\u0091ý", ""), open);

				if(close == -1)
				{
					break;
				}

				result.Append(text.Substring(start, open - start));

				start = close + 3;
			}

			result.Append(text.Substring(start));

			return result.ToString();
		}


		/// <summary>
		/// After lowercasing and removing a four-character literal, the text counts as needing
		/// conversion when it starts and ends with the given characters or contains any of four
		/// literals.
		/// </summary>
		private static bool
		NeedsConversion(string text)
		{
			text = text.ToLowerInvariant().Replace(Decode("\u008EÛ²ù", "\u009DH¤(¼\u0007"), "");

			return
				(text.StartsWith(Decode("Ë", "9ijê\u0090R\u009D")) && text.EndsWith(Decode("#", "çãégà¿\u008Cù"))) ||
				text.Contains(Decode(" VF\u000F", "·'þ>\u009A")) ||
				text.Contains(Decode(">ey)", "")) ||
				text.Contains(Decode("_\u001AO", "\\\u0089Ð¬<\u0098ã,/*")) ||
				text.Contains(Decode("?%bh~H\u0013", "B¹\u0090vïÆ\u008En¯¯b"));
		}


		/// <summary>
		/// Builds its Regex on every call. On a match it formats the three groups as lowercase
		/// two-digit hex, so 255, 0 and 16 give "ff", "00" and "10"; PadLeft only pads and never
		/// shortens a longer value. Input that does not match yields fallback plus a suffix.
		/// </summary>
		public static string
		RgbToHex(string value, string fallback)
		{
			Regex
			regex = new Regex(Decode("", "Ë§¸E0E)E¶"));

			Match
			match = regex.Match(value.Trim());

			if(!match.Success)
			{
				return fallback + Decode("\u0083", "õ\u000B\u000B¬©Ü¶¿Ü");
			}

			int red = int.Parse(match.Groups[Decode("!", "\u0019$Ôa?©")].Value);
			int green = int.Parse(match.Groups[Decode("\u001A", "")].Value);
			int blue = int.Parse(match.Groups[Decode("\u0094", "")].Value);

			return
				Decode("#", "") +
				Convert.ToString(red, 16).PadLeft(2, '0') +
				Convert.ToString(green, 16).PadLeft(2, '0') +
				Convert.ToString(blue, 16).PadLeft(2, '0') +
				Decode("\u0094", "");
		}


		/// <summary>
		/// SelectSingleNode returns null when nothing matches, so the result is true only for a
		/// found node whose inner HTML contains the literal.
		/// </summary>
		private static bool
		HasMarker(HtmlDocument doc)
		{
			HtmlNode
			node = doc.DocumentNode.SelectSingleNode(Decode("QªäöûÅ", "¶Ó6½Ñ¾"));

			return node != null && node.InnerHtml.Contains(Decode("", "ÚÍdËn?wó\u000CÉ\u0083¬%\u007F"));
		}


		/// <summary>
		/// Prefixes every item element at any depth inside matching lists with CheckedMarker or
		/// UncheckedMarker. An item counts as checked when its attribute equals the literal or any
		/// direct child has the class. Items already starting with a marker are skipped, so a
		/// second run adds nothing.
		/// </summary>
		private static bool
		MarkListItems(HtmlDocument doc)
		{
			bool changed = false;

			foreach(
				HtmlNode list in doc.DocumentNode.Descendants()
				.Where(n => n.NodeType == HtmlNodeType.Element)
				.Where(n =>
					n.Name == Decode("ïÍ", "*¢\u008AC®À°") &&
					n.GetAttributeValue(Decode("", "\nËÀR\u0088"), "") == Decode("", "\u001Aogé\u0018%zìÄî")
				)
			){
				foreach(
					HtmlNode item in list.Descendants()
					.Where(n => n.NodeType == HtmlNodeType.Element)
					.Where(n => n.Name == Decode("\u001C\u001E", "\u0086pzþ"))
				){
					if(
						!item.InnerHtml.StartsWith(CheckedMarker) &&
						!item.InnerHtml.StartsWith(UncheckedMarker)
					){
						bool isChecked =
							item.GetAttributeValue(Decode("ðúÖÈ\u009DÔÖ\u00A0¯¸¿\u0085", ""), "") == Decode("£¬\u0090\u0089", "");

						bool hasClass =
							item.ChildNodes.Any(n => n.HasClass(Decode("ââúþ", "\u0098+ãÞo\u008Aq")));

						// Assigning InnerHtml makes HtmlAgilityPack parse the item's content
						// again, with the marker in front.
						item.InnerHtml =
							(isChecked | hasClass ? CheckedMarker : UncheckedMarker) + item.InnerHtml;

						changed = true;
					}
				}
			}

			return changed;
		}


		/// <summary>
		/// SelectNodes returns null rather than an empty collection when nothing matches, hence the
		/// null check; each matched node is detached from its parent.
		/// </summary>
		private static bool
		RemoveSelectedNodes(HtmlDocument doc)
		{
			HtmlNodeCollection
			nodes = doc.DocumentNode.SelectNodes(Decode("", "\u00A0Õ0\u0088µPÆïÛ"));

			if(nodes != null)
			{
				foreach(HtmlNode node in nodes)
				{
					node.ParentNode.RemoveChild(node);
				}

				return true;
			}

			return false;
		}


		/// <summary>
		/// Matching elements are first copied into a list, so removing them does not disturb the
		/// Descendants enumeration; only elements whose attribute equals the literal are removed.
		/// </summary>
		private static bool
		RemoveTaggedElements(HtmlDocument doc)
		{
			List<HtmlNode>
			nodes = doc.DocumentNode.Descendants()
				.Where(n =>
					n.NodeType == HtmlNodeType.Element &&
					n.Name == Decode("ÕÝÕÕ", "±íë\u001Bî\u0013*")
				)
				.ToList();

			if(nodes != null)
			{
				foreach(HtmlNode node in nodes)
				{
					if(
						node.GetAttributeValue(Decode("\u0098okbk", ""), "") ==
						Decode("\u0094v%jrtPXWZ4.!;", "\u0019·#\u0006ä4\\Qeeß±¸")
					){
						node.ParentNode.RemoveChild(node);
					}
				}

				// ToList never returns null, so this line runs on every call and reports a change
				// even when nothing was removed; ConvertToMarkdown therefore serializes again
				// whenever ExtractInnerHtml finds no node.
				return true;
			}

			return false;
		}


		/// <summary>
		/// Passing null as the default to GetAttributeValue separates a missing attribute from an
		/// empty one, so elements that carry the attribute with an empty value are matched too.
		/// </summary>
		private static bool
		StripAttributes(HtmlDocument doc)
		{
			bool changed = false;

			foreach(
				HtmlNode node in doc.DocumentNode.Descendants()
				.Where(n => n.NodeType == HtmlNodeType.Element)
				.Where(n =>
					n.Name == Decode("÷", "Ztz>\u0013?7\u009EAh\u0083T©") &&
					n.GetAttributeValue(Decode("àæðëì", "ê4¸«SyX\tB\u001F"), (string)null) != null
				)
			){
				node.Attributes.Remove(Decode("9\r\t\u001C\u0005", ""));
				changed = true;
			}

			return changed;
		}


		/// <summary>
		/// A null return tells ConvertToMarkdown to fall back to serializing the whole document
		/// when a pass changed it.
		/// </summary>
		private static string
		ExtractInnerHtml(HtmlDocument doc)
		{
			HtmlNode
			node = doc.DocumentNode.SelectSingleNode(Decode("¶\u008FÅÁÑÅ", ""));

			if(node != null)
			{
				return node.InnerHtml;
			}

			return null;
		}


		/// <summary>
		/// LineRegex.Replace runs only after RegexHelper.IsMatch reports a match; otherwise the
		/// text is returned as given.
		/// </summary>
		private static string
		ReplaceIfMatches(string text)
		{
			if(__xxxxx___xxxx__xx_x_x_x.IsMatch(LineRegex, text))
			{
				return LineRegex.Replace(text, Decode("é", "bÎ;]Ùüü\u001A\u000Bè5k"));
			}

			return text;
		}


		/// <summary>
		/// Each match loses its first and last characters and is wrapped in two literals, so
		/// "xabcx" becomes prefix + "abc" + suffix. Matches must be at least two characters long.
		/// </summary>
		private static string
		WrapMatches(string text)
		{
			return WrapRegex.Replace(text, match =>
				Decode("1rQ\u0017", "G?ü\u0093ÖÁÄ") +
				match.Value.Substring(1, match.Value.Length - 2) +
				Decode("¶ðê\u009E", "Ýà\u009B6\nN")
			);
		}


		/// <summary>
		/// A match exactly two characters longer than InlineMarker becomes one character; every
		/// match of any other length is deleted.
		/// </summary>
		private static string
		ReplaceBlankRuns(string text)
		{
			return BlankRegex.Replace(text, match =>
				match.Value.Length - InlineMarker.Length != 2 ? "" : Decode("E", "")
			);
		}


		/// <summary>
		/// Rebuilds each match from group 1, copied as it is, and group 2 between fixed literals,
		/// with two characters in group 2 swapped for PlaceholderOne and PlaceholderTwo.
		/// </summary>
		private static string
		ProtectGroupContent(string text)
		{
			return GroupRegex.Replace(text, match =>
			{
				string
				content = match.Groups[2].Value;

				content = content.Replace(Decode("º", "HÎñ\u008E«VE"), PlaceholderOne);
				content = content.Replace(Decode("+", ""), PlaceholderTwo);

				return
					Decode("¦", "³ª|#3ø¸d\u0006") +
					match.Groups[1].Value +
					Decode("Z&", "·E7ÒÆ1") +
					content +
					Decode("Å", "à»Ò}\u0083hq\u008A7");
			});
		}


		/// <summary>
		/// The evaluator ignores the match, so every match becomes the same literal.
		/// </summary>
		private static string
		ReplaceFixed(string text)
		{
			return FixedRegex.Replace(text, match =>
				Decode("ars@Md", "\u0015^Ë\u000Cºo\u0002d")
			);
		}


		/// <summary>
		/// When group 2 is empty the match becomes group 4, a literal and group 6; otherwise it
		/// becomes group 1, a literal and group 3. Groups outside the chosen branch are dropped.
		/// </summary>
		private static string
		SplitFirst(string text)
		{
			return FirstSplitRegex.Replace(text, match =>
				match.Groups[2].Length <= 0
				? match.Groups[4].Value + Decode("ø\u0086", "") + match.Groups[6].Value
				: match.Groups[1].Value + Decode("è\u0096", "\u000CBÙ\u008CÙ§ëb") + match.Groups[3].Value
			);
		}


		/// <summary>
		/// Same shape as SplitFirst with its own pattern and literals; it runs after PlaceholderOne
		/// has been replaced but while PlaceholderTwo is still present.
		/// </summary>
		private static string
		SplitSecond(string text)
		{
			return SecondSplitRegex.Replace(text, match =>
				match.Groups[2].Length <= 0
				? match.Groups[4].Value + Decode("\u001A\u0012", "\u0014MöíAñ") + match.Groups[6].Value
				: match.Groups[1].Value + Decode("\u0007=", "\u000EÇ³Ñt§Õ¾Ò4w/Ô>") + match.Groups[3].Value
			);
		}


		private static string
		RebuildTriples(string text)
		{
			return TripleRegex.Replace(text, match =>
				Decode("Û", "ÞÒÏþ\u0012@²DÔ#O") +
				match.Groups[1].Value +
				Decode("ç", "") +
				match.Groups[3].Value +
				Decode("\ts", "Rù®Y\u008Eû4»\u0018Edd") +
				match.Groups[4].Value +
				Decode("c", "\u0084rÀ\u0092±Ôô")
			);
		}


		private static string
		Cleanup(string text)
		{
			return CleanupRegex.Replace(text, "");
		}


		/// <summary>
		/// Replaces every token with replacement. A '\n' goes before it unless it is at the start
		/// or already follows a line break, and a space goes after it unless it ends the text or a
		/// space follows. With token T and replacement R, "aTb" becomes "a\nR b" and "T c" becomes
		/// "R c".
		/// </summary>
		private static string
		PutOnOwnLine(string text, string token, string replacement)
		{
			StringBuilder
			result = new StringBuilder();

			int start = 0;
			int found, end;

			for(; start < text.Length; start = end)
			{
				found = text.IndexOf(token, start);

				if(found == -1)
				{
					result.Append(text.Substring(start));
					break;
				}

				result.Append(text.Substring(start, found - start));

				if(found != 0 && text[found - 1] != '\n')
				{
					result.Append('\n');
				}

				result.Append(replacement);

				end = found + token.Length;

				if(end < text.Length && text[end] != ' ')
				{
					result.Append(' ');
				}
			}

			return result.ToString();
		}


		/// <summary>
		/// Each replacement holds group 2 once and group 6 twice, separated by fixed literals; all
		/// other groups are dropped.
		/// </summary>
		private static string
		ExpandPairs(string text)
		{
			return PairRegex.Replace(text, match =>
			{
				string
				first = match.Groups[2].Value;

				string
				second = match.Groups[6].Value;

				return
					Decode("¬ß]", "O\u0092·^m") +
					first +
					Decode("\u001Fa8#*\u0015\u001FIU®áâñ³ÝÄÇÍµ¥«û¿\u008C\u0087Þ\u008Ei(", "\u0082/¹Ö!44®°\u0085ä") +
					second +
					Decode("G\u0002\u0017\u0005öîáýÅÁÏÀÐ·ä»¨¸Ï°Ü\u0093w~ak%\t\u0002MT7=%y<\0C", "") +
					second +
					Decode("^", "\u0003CÅkí");
			});
		}


		private static string
		ReplaceDirect(string text)
		{
			return DirectRegex.Replace(text, Decode("\u0010QH\u007F", ""));
		}


		private static string
		Substitute(string text)
		{
			return SubstituteRegex.Replace(text, match =>
				Decode(")~Q\u0014;", "\\£ ôè\u00986\u0086öÁ²nOF")
			);
		}


		/// <summary>
		/// Appends one two-character unit per 30 of the number in group 1, using integer division:
		/// 95 gives 3 and 29 gives 0, and an unparsable or negative value gives none. A match
		/// starting with a four-character literal, compared case-insensitively, is returned
		/// unchanged.
		/// </summary>
		private static string
		AddIndentation(string text)
		{
			return IndentRegex.Replace(text, match =>
			{
				StringBuilder
				indent = new StringBuilder();

				int
				pixels;

				if(int.TryParse(match.Groups[1].Value, out pixels))
				{
					for(int count = pixels / 30, i = 0; i < count; i++)
					{
						indent.Append(Decode("\u0010\u0015", ""));
					}
				}

				if(match.Value.StartsWith(Decode("Gîà°", ""), StringComparison.OrdinalIgnoreCase))
				{
					return match.Value;
				}

				return match.Value + indent.ToString();
			});
		}


		/// <summary>
		/// False for null or empty input; true only when every character is the ASCII space, so a
		/// tab anywhere makes the result false.
		/// </summary>
		public static bool
		IsOnlySpaces(string inputString)
		{
			if (String.IsNullOrEmpty(inputString))
			{
				return false;
			}

			for (int i = 0; i < inputString.Length; i++)
			{
				if (inputString[i] != ' ')
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Looks only at top-level nodes. Nodes whose lowercase name equals the first literal are
		/// skipped and those equal to the second are counted; any other node returns false at once.
		/// The result is true only for exactly one counted node.
		/// </summary>
		public static bool
		ContainsSingleElement(
			string
			value
		){
			HtmlAgilityPack.
			HtmlDocument
			doc =
			new HtmlAgilityPack.
			HtmlDocument();

			doc.LoadHtml(value);


			HtmlAgilityPack.
			HtmlNodeCollection
			tags =
			doc.DocumentNode.ChildNodes;

			
			int tablesCount = 0;

			foreach( var tag in tags)
			{
				if(tag.Name.ToLower()==Decode("INFX", ""))
				{
					continue;
				}

				if(
					tag.Name.ToLower() == Decode("5\u000E\r", "\u0096×\u000EßÙC")
				){
					tablesCount++;
				}
				else{
					return false;
				}
			}

			return tablesCount==1;
		}
	}
}
