/*
 * Turns paragraphs of formatted runs into Markdown-style text and regroups runs around marker runs
 * that can span several paragraphs. ToMarkdown writes the paragraph-level prefixes first. It then
 * walks the runs once, closing every format that ends before opening any that begins, so tags nest
 * like a stack, and it reports builder offsets of the marker runs through three out values.
 * FindCodeBounds finds the first and last paragraphs carrying the paragraph flag, and the first
 * and last marker runs inside them. StandardizeRuns and ExtractCodeParagraphs both count marker
 * runs in order and build new paragraph lists from that count.
 */
using System.Collections.Generic;
using _x______xx__xxxxxxx_xxx;
using WelreLio;
using SkiaSharp;
using System;
using _x_xxxx_x_x_x__xx_x__x;
using System.Text;
using System.Linq;
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using _x_xxxx___x______x_x_xx_;

namespace Ixlerio._x__xx__x_xxxxx_xx______ {
	public partial class ___xxx__xxx_xx_x_xxx_x__ {
	    /// <summary>
	    /// Every literal in this file goes through this helper, which forwards text and key to
	    /// WelreLio.EncodedStringTable.Decode.
	    /// </summary>
	    private static string _x_xx___xx_xxx_x__x____x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Each out position stays null unless a marker run of that kind occurs. If a kind repeats,
		/// the later run overwrites the earlier offset. Each offset is the builder length after
		/// that run's output.
		/// </summary>
		string ToMarkdown(__x_____xx_x__x____x_xxx paragraph, out int? startPosition, out int? middlePosition, out int? endPosition) {

			int? charCode;
			// Starting at null lets callers tell an absent marker from an offset of zero.
			startPosition = middlePosition = endPosition = null;

			var builder = new StringBuilder();

			// The decoded token is appended once per level, so level 0 adds nothing and level 2
			// adds it twice.
			for (int level = 0; level < paragraph._x_x__x_xxxx___x_xxx__xx.__x_x_x_x___x_x__x_x___x; level++) {
				builder.Append(_x_xx___xx_xxx_x__x____x("tq", "\u001DZ<\u0096³ÏR"));
			}

			// The prefix is skipped for these two values and written for every other one.
			if (paragraph._x_x__x_xxxx___x_xxx__xx._x____xx_x_xx_xx___x___ != __x____x____xxxx___xxx_x.Default && paragraph._x_x__x_xxxx___x_xxx__xx._x____xx_x_xx_xx___x___ != _xx_x_x_x_xx_x___x_x__x._xx__x__x__x__xxxx_x__xx) {
				builder.Append(_x_____xxxx_xxx___x__xx_._xx_x_x____xx_____xx_x_x(paragraph._x_x__x_xxxx___x_xxx__xx._x____xx_x_xx_xx___x___));
			}

			// The value is used as a tab count; for example, 2 writes two tab characters.
			if (paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x != 0) {
				builder.Append(new string('\t', paragraph._x_x__x_xxxx___x_xxx__xx._x__x____x___x_x_x__x__x));
			}
			// The value, cast to int, is the number of '#' characters, followed by a space; for
			// example, 3 gives "### ". The excluded enum value writes no heading.
			if ((int) (paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____) != 0 && paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____ != ____xxx_xxxx_x_x__x__x__._xxx_xx__xx_____xxxxx_xx) {
				builder.Append(new string('#', (int) paragraph._x_x__x_xxxx___x_xxx__xx.__xx____xxx_x_xxx_____));
				builder.Append(' ');
			}
			// Blockquote
			if (paragraph._x_x__x_xxxx___x_xxx__xx._xxxx_xxx__xxxx__x____) {
				builder.Append(_x_xx___xx_xxx_x__x____x("êç", "$·½'Ê°)Å"));
			}

			// Start and end of lists
			if (paragraph._x_x__x_xxxx___x_xxx__xx.__xxxx____xxxxx_xx__xxx) {
				// Only these two list kinds emit a marker; any other kind adds nothing even when
				// the list flag is set.
				switch (paragraph._x_x__x_xxxx___x_xxx__xx.__xx_xxx____xx_____x____) {
					case _xx_xx__xx_x____x_xx_x_.___x_x_____x______x_xx__:
						builder.Append(_x_xx___xx_xxx_x__x____x("#/", "*S|\u000EDë8þ"));
						break;
					case _xx_xx__xx_x____x_xx_x_.______x_x_xxx___xx_xxx:
						builder.Append(_x_xx___xx_xxx_x__x____x("\r\u0007", "\t1zk\u00829"));
						break;
				}
			}

			// The number is formatted as plain text and followed by a decoded suffix.
			if (paragraph._x_x__x_xxxx___x_xxx__xx._x_x__x_x_xx_xx_____x_) {
				builder.Append(string.Format("{0}", paragraph._x_x__x_xxxx___x_xxx__xx._xx__xxx__xx_______) + _x_xx___xx_xxx_x__x____x("AV", "a\u001A\u0081r"));
			}

			// Loop on the runs
			// We need to do that in a specific order with specific logic
			string lastLink = "";
			// SKColor.Empty and null act as "nothing open" sentinels, so closing tags are written
			// only when the last value was a real one.
			var lastHighlight = SKColor.Empty;
			var lastColor = SKColor.Empty;
			string lastFace = null;
			string lastStyle = null;

			// Placeholder last run and control characters
			var previousRun = new __x_x_xxxx___x_xx___xx_x((char?) null, false);
			// The loop runs Count + 1 times. The extra pass uses a fresh placeholder run with no
			// formatting, so every format still open is closed at the end. For example, with 3
			// runs, i = 3 is the placeholder.
			for (int i = 0; i < paragraph.__x_xxx_x_x_x___x__xx___.Count + 1; i++) {

				// Only the index decides between a real run and the placeholder.
				var run = i == paragraph.__x_xxx_x_x_x___x__xx___.Count ? new __x_x_xxxx___x_xx___xx_x((char?) null, false) : paragraph.__x_xxx_x_x_x___x__xx___[i];

				// Code 32 is the space character; spaces get special handling below so that
				// formatting can stretch across them.
				charCode = run.__xx_xxxxxx__xxx__xx__x_;
				var isSpace = charCode == 32;

				// Next run
				__x_x_xxxx___x_xx___xx_x nextRun; 

				// nextRun is null for the last real run as well as for the placeholder, so space
				// bridging never applies to the final real run.
				if (i < paragraph.__x_xxx_x_x_x___x__xx___.Count - 1) {
					nextRun = paragraph.__x_xxx_x_x_x___x__xx___[i + 1];
				}
				else {
					nextRun = null;
				}

				// Start stop conditions
				if (run.___xxxx__xxx_xx______x_x != previousRun.___xxxx__xxx_xx______x_x && previousRun.___xxxx__xxx_xx______x_x) {
					// The closing text is taken from previousRun, because the current run may not
					// carry it.
					builder.Append(previousRun.___xxx_xx__xx__x);
				}
				if (run._xxx__x__x_xxxx_x_x_x_ != previousRun._xxx__x__x_xxxx_x_x_x_ && previousRun._xxx__x__x_xxxx_x_x_x_) {
					builder.Append(_xx_x__x_x_x__xx____x__x);
				}

				// The link is closed with the previous run's link value between two decoded
				// pieces; the matching '[' is written further down when a new link starts.
				if (run.__xx_x_x_x__xxxx__xxxx_x != lastLink && !string.IsNullOrEmpty(lastLink)) {
					builder.Append(_x_xx___xx_xxx_x__x____x("ì\u0090", "") + previousRun.__xx_x_x_x__xxxx__xxxx_x + _x_xx___xx_xxx_x__x____x(";", ""));
				}

				// Style, colour, highlight and face are closed only when the value changes and the
				// old value was set. The two colour closes format the old colour through the
				// shared conversion helper.
				if (run.___x_x_xxxx_xxx_x_xxxx_ != lastStyle && lastStyle != null) {
					builder.Append(_x_xx___xx_xxx_x__x____x("", "") + lastStyle + _x_xx___xx_xxx_x__x____x("!#+e%", ""));
				}

				if (run.__xx____x_xx_xxx__xx_xx != lastColor && lastColor != SKColor.Empty) {
					builder.Append(_x_xx___xx_xxx_x__x____x("}f&(\u001A\u0006\u0014E]äì÷ðÅÛßÂÐ¡á°µ\u008D\u0087\u009DÌ", "51¯1J¾") + ____x_x_xxx___x_x__xx___.___xxxxxxxx_x______x__xx.__xx_xxx_xx__x___x__x___(lastColor) + _x_xx___xx_xxx_x__x____x("ego!Y", ""));
				}

				if (run.__xx__x__x__xxxx__xx_x != lastHighlight && lastHighlight != SKColor.Empty) {
					builder.Append(_x_xx___xx_xxx_x__x____x("(1SSWYY~h273\t\u001FN", "ÝìE\u0002uÝi!\u0008") + ____x_x_xxx___x_x__xx___.___xxxxxxxx_x______x__xx.__xx_xxx_xx__x___x__x___(lastHighlight) + _x_xx___xx_xxx_x__x____x("\r\u001F\u00079q", "H\u001F\u001Dªi!"));
				}

				if (run._xxxx_x_x__x__x__x_xxx != lastFace && lastFace != null) {
					builder.Append(_x_xx___xx_xxx_x__x____x("ÎÓp~htz\u001B\u000FRT,=}1?\u0008\u0005\u001F\u0003»", "") + lastFace + _x_xx___xx_xxx_x__x____x("NZ@ü²", "0cD\u0094LÔ!\u0082Ûn"));
				}

				// These two closes happen only on a non-space run that has a character or marker
				// flag, or on the final placeholder pass.
				if (!isSpace) { 
					if ((run.__xx_xxxxxx__xxx__xx__x_ != null || run.__x_xx_xx_xx____x____x_ || i == paragraph.__x_xxx_x_x_x___x__xx___.Count) && !run._xx_xxxxxxx__xxx_x_xxxxx && previousRun._xx_xxxxxxx__xxx_x_xxxxx) {
						builder.Append(___xxxx_x__xx____x_xx_x_);
					}
				}

				if (!isSpace) {
					if ((run.__xx_xxxxxx__xxx__xx__x_ != null || run.__x_xx_xx_xx____x____x_ || i == paragraph.__x_xxx_x_x_x___x__xx___.Count) && !run._xxx__x___x____x____x_xx && previousRun._xxx__x___x____x____x_xx) {
						builder.Append(_x__xxx_xx_x___xx_x___x);
					}
				}
				// Space bridging: if this run is a space and the next run has the same flag as the
				// previous run, the flag is copied onto the space and nothing is closed. This
				// mutates the run object held in the paragraph's list. Example: bold "a", " ",
				// bold "b" stays one bold span.
				if (!run._x__xx__x__xxxx_xx_xxx_x && previousRun._x__xx__x__xxxx_xx_xxx_x) {
					if (isSpace && nextRun != null && previousRun._x__xx__x__xxxx_xx_xxx_x == nextRun._x__xx__x__xxxx_xx_xxx_x)
						run._x__xx__x__xxxx_xx_xxx_x = previousRun._x__xx__x__xxxx_xx_xxx_x;

					else {
						if (run._x__xx__x__xxxx_xx_xxx_x) {
							builder.Append(__x_x__xxx___xx_xx_xxx__);
						}
						else {
							builder.Append(_xx___x____x_xx_x____xxx);
						}	
					}
				}
				// This uses the same bridging rule as above, for another flag.
				if (!run._x____x_x____x_x_xx_xx_x && previousRun._x____x_x____x_x_xx_xx_x) {

					if (isSpace && nextRun != null && previousRun._x____x_x____x_x_xx_xx_x == nextRun._x____x_x____x_x_xx_xx_x)
						run._x____x_x____x_x_xx_xx_x = previousRun._x____x_x____x_x_xx_xx_x;
					else {
						if (run._x____x_x____x_x_xx_xx_x)
							builder.Append(_x___xxx_xxxxx__xx____);
						else
							builder.Append(__xxxxxx___x__xx___x___x);
					}
				}
				if (!run._x_xxx__x__xxxxxxx_____x && previousRun._x_xxx__x__xxxxxxx_____x) {
					// When the tag is written, a static setting chooses which of two strings is
					// used.
					if (isSpace && nextRun != null && previousRun._x_xxx__x__xxxxxxx_____x == nextRun._x_xxx__x__xxxxxxx_____x)
						run._x_xxx__x__xxxxxxx_____x = previousRun._x_xxx__x__xxxxxxx_____x;
					else if (_xx____xxxxx_xxx_x_xxx._x_x_____x_x_x_x_x___x_)
						builder.Append(__x_xxxxxxx__x_xx_x_xx_x);
					else
						builder.Append(__xx_x___x_xxxx_xx__x___);
				}
				// Without bridging, this flag is closed on any run that lacks it.
				if (!run.__x_x____x______xxxx__ && previousRun.__x_x____x______xxxx__) {
					if (isSpace && nextRun != null && previousRun.__x_x____x______xxxx__ == nextRun.__x_x____x______xxxx__)
						run.__x_x____x______xxxx__ = previousRun.__x_x____x______xxxx__;
					else
						builder.Append(_x__xx_____xxx__xxx_xx);
				}

				// New format
				if (run.__x_x____x______xxxx__ && !previousRun.__x_x____x______xxxx__) {
					
					// At the opening stage the previous run lacks the flag. A space whose next run
					// also lacks it therefore has the flag cleared and opens nothing; for example,
					// plain, formatted space, plain writes no tags.
					if (isSpace && nextRun != null && previousRun.__x_x____x______xxxx__ == nextRun.__x_x____x______xxxx__)
						run.__x_x____x______xxxx__ = previousRun.__x_x____x______xxxx__;
					else
						builder.Append(_x__xx_____xxx__xxx_xx);
				}

				// The opening side mirrors the closing rules above, in reverse order.
				if (run._x_xxx__x__xxxxxxx_____x && !previousRun._x_xxx__x__xxxxxxx_____x) {
					if (isSpace && nextRun != null && previousRun._x_xxx__x__xxxxxxx_____x == nextRun._x_xxx__x__xxxxxxx_____x)
						run._x_xxx__x__xxxxxxx_____x = previousRun._x_xxx__x__xxxxxxx_____x;
					else if (_xx____xxxxx_xxx_x_xxx._x_x_____x_x_x_x_x___x_)
						builder.Append(__x_xxxxxxx__x_xx_x_xx_x);
					else
						builder.Append(__xx_x___x_xxxx_xx__x___);
				}

				if (run._x____x_x____x_x_xx_xx_x && !previousRun._x____x_x____x_x_xx_xx_x) {
					
					if (isSpace && nextRun != null && previousRun._x____x_x____x_x_xx_xx_x == nextRun._x____x_x____x_x_xx_xx_x)
						run._x____x_x____x_x_xx_xx_x = previousRun._x____x_x____x_x_xx_xx_x;
					else {
						if (run._x____x_x____x_x_xx_xx_x)
							builder.Append(_x___xxx_xxxxx__xx____);
						else
							builder.Append(__xxxxxx___x__xx___x___x);
					}
				}
				if (run._x__xx__x__xxxx_xx_xxx_x && !previousRun._x__xx__x__xxxx_xx_xxx_x) {
					if (isSpace && nextRun != null && previousRun._x__xx__x__xxxx_xx_xxx_x == nextRun._x__xx__x__xxxx_xx_xxx_x)
						run._x__xx__x__xxxx_xx_xxx_x = previousRun._x__xx__x__xxxx_xx_xxx_x;
					else if (run._x__xx__x__xxxx_xx_xxx_x)
						builder.Append(__x_x__xxx___xx_xx_xxx__);
					else
						builder.Append(_xx___x____x_xx_x____xxx);
				}
				// End of new format
				if (!isSpace) {
					// Unlike the closing checks, these opens require a real character or marker
					// run; the placeholder never reaches this branch.
					if ((run.__xx_xxxxxx__xxx__xx__x_ != null || run.__x_xx_xx_xx____x____x_) && run._xxx__x___x____x____x_xx && !previousRun._xxx__x___x____x____x_xx) {
						builder.Append(_x__xxx_xx_x___xx_x___x);
					}
				}
				if (!isSpace) {
					if ((run.__xx_xxxxxx__xxx__xx__x_ != null || run.__x_xx_xx_xx____x____x_) && run._xx_xxxxxxx__xxx_x_xxxxx && !previousRun._xx_xxxxxxx__xxx_x_xxxxx) {
						builder.Append(___xxxx_x__xx____x_xx_x_);
					}
				}
				// Opening tokens are written when the value changes to a non-null, non-Empty one.
				if (run._xxxx_x_x__x__x__x_xxx != lastFace && run._xxxx_x_x__x__x__x_xxx != null)
					builder.Append(_x_xx___xx_xxx_x__x____x("$^", ""));
				if (run.__xx__x__x__xxxx__xx_x != lastHighlight && run.__xx__x__x__xxxx__xx_x != SKColor.Empty)
					builder.Append(_x_xx___xx_xxx_x__x____x("Cû", ""));
				if (run.__xx____x_xx_xxx__xx_xx != lastColor && run.__xx____x_xx_xxx__xx_xx != SKColor.Empty)
					builder.Append(_x_xx___xx_xxx_x__x____x("$^", "\u0018n¦ð×ZæJ¿s¡"));
				if (run.___x_x_xxxx_xxx_x_xxxx_ != lastStyle && run.___x_x_xxxx_xxx_x_xxxx_ != null)
					builder.Append(_x_xx___xx_xxx_x__x____x("\u0094Î", ""));
				// A link opens with '[' only when the link value changes to a non-empty string;
				// its closing text is written when the link changes again.
				if (run.__xx_x_x_x__xxxx__xxxx_x != lastLink && !string.IsNullOrEmpty(run.__xx_x_x_x__xxxx__xxxx_x))
					builder.Append('[');
				// This flag's token and the text token below are written last among the opens, so
				// they sit innermost, right before the run's content.
				if (run._xxx__x__x_xxxx_x_x_x_ && !previousRun._xxx__x__x_xxxx_x_x_x_)
					builder.Append(_xx_x__x_x_x__xx____x__x);
				if (run.___xxxx__xxx_xx______x_x && !previousRun.___xxxx__xxx_xx______x_x)
					builder.Append(run.___xxx_xx__xx__x);
				// For an embedded value with the checked prefix, the value is parsed and only its
				// Expression is wrapped, and an empty expression writes nothing. Any other value
				// writes two of its members between decoded pieces.
				if (run.__x_xxx_x_x_xxx_xxx_xxxx) {

					if (run.__x__xxx________xx_x_x_x.Value.__x__x_xxxxx_x_x_x____x_.StartsWith(_x____xx__xx_x__x___x_x.____x__xxxx_x__x_xxxx)) {

						var formula = _x_____x_x_xx___x_xxxx_x._x_x___x___x_x_xx_xx____(run.__x__xxx________xx_x_x_x.Value.__x__x_xxxxx_x_x_x____x_);

						if (formula.Expression.Length > 0)
							builder.Append(_x_xx___xx_xxx_x__x____x("ÂÉ", "áL¶\u0002W'á^&è") + formula.Expression + _x_xx___xx_xxx_x__x____x("ry", "'¼Ñ\u00A0Á"));

					} else
						builder.Append(_x_xx___xx_xxx_x__x____x("\u0081ü", "+æ®ß\u001FÇ#¦\u009D\u008E@ø5òÃ}Þ") + run.__x__xxx________xx_x_x_x.Value._x_xxx_xxx_xxx_x_xxx__x + _x_xx___xx_xxx_x__x____x("l\u0010", "¸Þ!x¶C") + run.__x__xxx________xx_x_x_x.Value.__x__x_xxxxx_x_x_x____x_ + _x_xx___xx_xxx_x__x____x("5", "ó\u0088u*íÝ"));

				}
				// Raw text is copied unchanged, control characters included.
				if (run._x_xx_xx_xx__x__x_x_x___)
					builder.Append(run.__xx_xxxxx_x__xxx____);  // text as is, control chars too
				if (run.__x_x_xxx_xx__x__x_x__x_)
					builder.Append(_x_xx___xx_xxx_x__x____x("8i`'", "Ê¹\u0018gn{Ëø\"cL"));
				if (run.___xxxxx____xx_x___x__)
					builder.Append(_x_____xxxx_xxx___x__xx_.___x_xxxxxxxx_x_x_x_x_x_);
				if (run._____xxx____xxx_x_x_xxxx)
					builder.Append(_x_xx___xx_xxx_x__x____x("%\";", "@K\"ZàL"));
				if (run.__x_xxx_x___x__x_x_x_x_)
					builder.Append(_x_xx___xx_xxx_x__x____x("", ""));
				
				if (run.__x__xxxxxxxxxx__xx_____)
					builder.Append(_x_xx___xx_xxx_x__x____x("OV]", "Ävº9{<áðrÂr\u008BsÊî;á"));
				
				// A backslash is added for this flag unless the run also carries the flag opened
				// above.
				if (run._x___xxx_xxx_x___xx_x_x_ && !run._xxx__x__x_xxxx_x_x_x_)
					builder.Append('\\');


				// The run's character is written after all tags for the run, so opening tags come
				// before it.
				if (run.__xx_xxxxxx__xxx__xx__x_ != null) {
					builder.Append(run.__xx_xxxxxx__xxx__xx__x_);
				}
				// Char code
				if (run.__x_xx_xx_xx____x____x_) {

					// Offsets are recorded after this run's character has been appended.
					switch (run._x__x_xxxx__xx__x_x____x) {
						case __x_x_____xxxx___x__x_.___x____xx_xxxxxx_x____:
							startPosition = builder.Length;
							break;
						case __x_x_____xxxx___x__x_.___xx_xx__xxx_x_x___xxxx:
							middlePosition = builder.Length;
							break;
						case __x_x_____xxxx___x__x_.___xxxxxx_xxx__x__xxxxxx:
							endPosition = builder.Length;
							break;
					}

				}

				// These are updated from the placeholder too, so all "last" values end as null or
				// Empty.
				lastLink = run.__xx_x_x_x__xxxx__xxxx_x;
				lastStyle = run.___x_x_xxxx_xxx_x_xxxx_;
				lastFace = run._xxxx_x_x__x__x__x_xxx;
				lastColor = run.__xx____x_xx_xxx__xx_xx;
				lastHighlight = run.__xx__x__x__xxxx__xx_x;
				previousRun = run;

			}

			return builder.ToString();

		}

	    /// <summary>
	    /// A paragraph without a marker run gives -1 from FindIndex or FindLastIndex, as usual for
	    /// List.
	    /// </summary>
	    void FindCodeBounds(List<__x_____xx_x__x____x_xxx> paragraphs, out __x_____xx_x__x____x_xxx firstParagraph, out __x_____xx_x__x____x_xxx lastParagraph, out int firstIndex, out int lastIndex) {
            firstParagraph = paragraphs.FirstOrDefault((paragraph) => paragraph._xxxxxxxxx_xxx_xxxxx);
			firstIndex = firstParagraph.__x_xxx_x_x_x___x__xx___.FindIndex(run => run.__x_xx_xx_xx____x____x_);
			
            lastParagraph = paragraphs.LastOrDefault((paragraph) => paragraph._xxxxxxxxx_xxx_xxxxx);
            lastIndex = lastParagraph.__x_xxx_x_x_x___x__xx___.FindLastIndex(run => run.__x_xx_xx_xx____x____x_);

        }

		// We need to standardize the runs
		// Some runs are internal-> false, some After internal are written as internal -> true, some after external -> true are written as external -> false
		// We need to make sure that the right format is in place 
	    List<__x_____xx_x__x____x_xxx> StandardizeRuns(List<__x_____xx_x__x____x_xxx> paragraphs) {

			// Paragraphs are rebuilt as copies made from a new format object built from the
			// original and the same numeric member, so the input paragraphs' run lists are not
			// changed here.
			var result = new List<__x_____xx_x__x____x_xxx>();
			int codeCount = 0;
			__x_____xx_x__x____x_xxx openingParagraph = null;
			foreach (var paragraph in paragraphs) {

				// Case 1
				if (!paragraph._xxxxxxxxx_xxx_xxxxx) {

					// Paragraphs without the flag are copied whole only while the marker count is
					// 0 or 3. While the count is 1 or 2 they are left out of the result.
					if (codeCount == 0 || codeCount == 3) {
						var copy = new __x_____xx_x__x____x_xxx(new _xx_xxx__x_xxx__x_xx___(paragraph._x_x__x_xxxx___x_xxx__xx), paragraph.__xxxxxx_xxxx_xx_xxx__);
						result.Add(copy);
						copy._x___xx_x__xxx_x____x__(0, paragraph.__x_xxx_x_x_x___x__xx___);
					} 
					continue;

                 }
                
				// Each flagged paragraph starts an empty copy that collects only the runs routed
				// to it below.
				var current = new __x_____xx_x__x____x_xxx(new _xx_xxx__x_xxx__x_xx___(paragraph._x_x__x_xxxx___x_xxx__xx), paragraph.__xxxxxx_xxxx_xx_xxx__);


				// Case 2 - separate opening tags from ending tags
				foreach (var run in paragraph.__x_xxx_x_x_x___x__xx___) {
					
					// Each marker run raises the count. The first marker stays in its own
					// paragraph and makes that paragraph the opening one. Every later marker is
					// linked to the opening paragraph's first marker run and moved into that
					// paragraph.
					if (run.__x_xx_xx_xx____x____x_) {
						
						codeCount++;
						__x_x_xxxx___x_xx___xx_x openingRun = openingParagraph != null 
							? openingParagraph.__x_xxx_x_x_x___x__xx___.FirstOrDefault(codeRun => codeRun.__x_xx_xx_xx____x____x_) 
							: null;

						// openingRun is overwritten here only for the first marker. Later markers
						// get the first marker run of openingParagraph, which is that same run.
						if (codeCount == 1) {
							openingRun = run;
							openingParagraph = current;
							current._x__x___x______xx_x__x__(run);
						}

						// 3, 5. 7
						else {
							// From the second marker on, the run is tied to the opening marker
							// before being appended.
							run.__xx__xxxx_x___xx__xx__x(openingRun);
							openingParagraph._x__x___x______xx_x__x__(run);
						}
						
					}
					else if (codeCount == 0 || codeCount == 3) {
						// 1, 7
						if (codeCount == 0) {
							current._x__x___x______xx_x__x__(run);
						}
						// 5                     
						else if (!run.__x__xxxxxxxxxx__xx_____)					
					    	openingParagraph._x__x___x______xx_x__x__(run);
					}
				}
				// A flagged paragraph whose runs all moved into the opening paragraph, or were
				// dropped, is left out.
				if (current.__x_xxx_x_x_x___x__xx___.Count > 0) {
                    result.Add(current);
                }
            }
            // In the case of uneven wrong placeholder chars
            if (paragraphs.Where(paragraph => paragraph.__x_xxx_x_x_x___x__xx___.Any(run => run.__x__xxxxxxxxxx__xx_____)).Count() % 2 != 0) {

				// When an odd number of input paragraphs contain a placeholder-flagged run, a
				// paragraph holding one placeholder run is appended. It is numbered one past the
				// last result paragraph.
				var closingParagraph = new __x_____xx_x__x____x_xxx(new _xx_xxx__x_xxx__x_xx___(), result.Last().__xxxxxx_xxxx_xx_xxx__ + 1);
				var placeholderRun = new __x_x_xxxx___x_xx___xx_x((char?) null, false);
				placeholderRun.__x__xxxxxxxxxx__xx_____ = true;
				closingParagraph._x__x___x______xx_x__x__(placeholderRun);
				result.Add(closingParagraph);
				// If the check on the paragraph numbered one past the last input paragraph passes,
				// an empty paragraph with the next number is appended as well.
				if (_x_____xxxx_xxx___x__xx_.___xx_x_xxx_x______xxx__(____x___x_xxxx__x_xxx_x_.__xx____x_xxxxxx_x_xx_x_(paragraphs.Last().__xxxxxx_xxxx_xx_xxx__ + 1)))
				{
					var emptyParagraph = new __x_____xx_x__x____x_xxx(new _xx_xxx__x_xxx__x_xx___(), result.Last().__xxxxxx_xxxx_xx_xxx__ + 1);
					result.Add(emptyParagraph);
				}
			}
			// The result can hold fewer paragraphs than the input, because paragraphs between
			// markers are dropped and paragraphs emptied of their runs are left out.
			return result;
		}

		/// <summary>
		/// Collects everything from the first flagged paragraph up to the third marker run. Marker
		/// runs are kept only when includeCodeRuns is true. Example: A (marker, x), B (plain), C
		/// (marker, y, marker, z) gives A [x], B [all runs], C [y], and z is dropped.
		/// </summary>
		internal List<__x_____xx_x__x____x_xxx> ExtractCodeParagraphs(List<__x_____xx_x__x____x_xxx> paragraphs, bool includeCodeRuns = false) {

			var result = new List<__x_____xx_x__x____x_xxx>();
			int codeCount = 0;
			// Before any marker is seen, paragraphs without the flag are skipped entirely.
			foreach (var paragraph in paragraphs) {

				// Case 1
				if (!paragraph._xxxxxxxxx_xxx_xxxxx && codeCount == 0)
					continue;

				// The copy is added before its runs are known, so a flagged paragraph with no kept
				// runs still appears, empty.
				var current = new __x_____xx_x__x____x_xxx(new _xx_xxx__x_xxx__x_xx___(paragraph._x_x__x_xxxx___x_xxx__xx), paragraph.__xxxxxx_xxxx_xx_xxx__); 
				result.Add(current);

				// Run is also an opening tag?
				if (!paragraph._xxxxxxxxx_xxx_xxxxx) {

					if (codeCount > 0)
						current._x___xx_x__xxx_x____x__(0, paragraph.__x_xxx_x_x_x___x__xx___);
					else
						throw new Exception();

				}
				// Case 2 - separate opening tags from ending tags
				else {

					// Runs before the first marker are skipped; after it, every non-marker run is
					// kept.
					foreach (var run in paragraph.__x_xxx_x_x_x___x__xx___) {

						// We have opening tag vs closing tag
						if (run.__x_xx_xx_xx____x____x_) {

							codeCount++;

							if (includeCodeRuns)
								current._x__x___x______xx_x__x__(run);

							// Reaching the third marker stops this paragraph; the check after the
							// loop then stops the whole scan.
							if (codeCount == 3)
								break;

						}
						else if (codeCount > 0)
							current._x__x___x______xx_x__x__(run);

				    }

				}
				// Opening and closing tags should match-> break after finding a third
				if (codeCount == 3)
					break;

			}
			// The returned paragraphs are new objects; the runs are appended from the input, not
			// rebuilt.
			return result;

		}       

	}

}
