/*
 * Converts an inclusive range of source lines into one HTML string, one line at a time. Each line
 * is fetched, optionally dropped or rewritten, given a line type by the classifier, and split into
 * span attributes and positioned characters. Quote depth, list type, list level and code state
 * carry over between lines, so opening and closing markup is written only where they change, and
 * anything still open is closed after the loop. A line covered by a block from the block reader is
 * rendered as a whole and the loop jumps past it. Selection markers are placed at matching
 * character positions, and without line markers a chain of replacements finishes the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    /// <summary>
    /// IXLERIO Markdown拓展类，统一管理markdown的转换
    /// </summary>
	public partial class _x_x___xxx_xx_xxx_xx____
	{
		/// <summary>
		/// Renders lines fromLine through toLine inclusive. If fromLine is greater than toLine the
		/// loop never runs and only the closing steps and the selection check run. Replacements
		/// apply only to non-code lines, in the dictionary's enumeration order, so overlapping keys
		/// depend on that order. skipSpecialLines drops lines that _xxx__x_____xx__x_xx_x accepts
		/// instead of rewriting them.
		/// </summary>
		public string ___xxxxx_xx__xx____x___(int fromLine, int toLine, bool withLineMarkers, _x_x___x_x____x_xxxxx_x selection, Dictionary<string, string> replacements = null, bool skipSpecialLines = false)
		{
			// Set whenever either selection marker is written; if a selection was given and this
			// stays false, a message is reported after the loop.
			bool selectionWritten = false;
			// The using statement disposes the block reader on every return path, including
			// exceptions thrown while rendering.
			using (global::Ixlerio._x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_ blockReader = new global::Ixlerio._x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_(null, this))
			{
				StringBuilder html = new StringBuilder();
				// The previous* values hold state between iterations; comparing them with the
				// current line's values decides which closing and opening markup to write.
				// previousLineType starts as Unknown so that a first code line still opens a code
				// section.
				__x_xxxx_xx__x? listType = null;
				__x_xxxx_xx__x? previousListType = null;
				__x_xxxx_xx__x previousLineType = __x_xxxx_xx__x.Unknown;
				int listLevel = 0;
				int previousListLevel = 0;
				int quoteLevel = 0;
				int previousQuoteLevel = 0;
				// Set as an out value by the classifier. Code lines skip the classifier, so on
				// those lines alignment keeps the value of the last classified line.
				_xx_x_xxx___xx____xxxxxx alignment = _xx_x_xxx___xx____xxxxxx.Unknown;
				bool alignmentOpen = false;
				for (int lineIndex = fromLine; lineIndex <= toLine; lineIndex++)
				{
					string line = __x___x_x___xx_x_x_x_xxx(lineIndex);
					// Special lines are only handled when line markers are off; with markers they
					// pass through unchanged.
					if (!withLineMarkers && _xxx__x_____xx__x_xx_x(line))
					{
						if (skipSpecialLines)
						{
							line = null;
						}
						else
						{
							// The two Replace calls swap fragments for the placeholder fields;
							// those same fields are turned into their final strings by the
							// replacement chain at the end.
							line = __x_x_xxx__x_x__xxx_x(line, lineIndex);
							line = line.Replace(_x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__, _xxx__xxx_xxx___x____x);
							line = line.Replace(_xx_xx____x_xx_x_x_x____("\n\u001B", "WÌß0\u0094ô?íî"), _x_xxxx___xxx_x__xxxxxx_);
						}
					}
					// line may already be null here when skipSpecialLines dropped it.
					line = _x___x_x_x__x_____x_xx(line);
					// Empty or dropped lines write at most a line marker and leave
					// previousLineType, list and quote state unchanged, so an open list or code
					// section continues across them.
					if (line == null || _x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(line))
					{
						if (withLineMarkers)
						{
							html.Append($"{__xx_xx__x_xx_____xxx__}{lineIndex}{_____x_xx___x__x__x_xx_x}");
						}
						continue;
					}
					// Code lines skip the replacements and the classifier; their type is fixed as
					// Code.
					bool isCodeLine = _______xxxxxx__xxxxxxxx_(lineIndex);
					if (!isCodeLine && replacements != null)
					{
						foreach (KeyValuePair<string, string> pair in replacements)
						{
							line = line.Replace(pair.Key, pair.Value);
						}
					}
					int spanStart = 0;
					int indent = 0;
					// A non-null block means this line starts a block that is rendered in one call
					// and skipped past below.
					global::Ixlerio._x_xxx__xxx___x_x._x_xxxx_xxxx_x_xxxxx_x__ block = blockReader.__x_____xxx__xx_xxx_(lineIndex);
					// Besides the line type, the classifier sets alignment, quoteLevel, spanStart
					// (where span parsing begins) and indent through out parameters.
					__x_xxxx_xx__x lineType = (isCodeLine ? __x_xxxx_xx__x.Code : _x_xxxx_x_x__x__xx___.__x___x_xx_xx_x__x_x__x_(line, ________x__xx___xxxxx___(lineIndex), out alignment, out quoteLevel, out spanStart, out indent, _xxxxxx_x_x__xxxxxxxxxxx));
					// Also runs for code lines, which then pass on the quoteLevel left by the last
					// classified line.
					List<_x___xx_x__xxxx_xx____x_> spanAttributes = _x_xxxx_x_x__x__xx___.__xx__x_x__xx_xx_xxx___(line, lineType, quoteLevel, spanStart, _xx___xxxxxx____x_xx__x_, true, true, -1);
					if (block != null)
					{
						// The wrapper is opened only for non-Default alignment; alignmentOpen
						// makes sure the matching close is written exactly once.
						if (alignment != _xx_x_xxx___xx____xxxxxx.Default)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("¡ÀÂÄ\u0099³³·¹¹ÞÍ", "b$Z¼D0&\u0085ß\u0006¬¦\u008D") + _x_xxxx_x_x__x__xx___._x___xx___x_xxx__x_x_x_x(alignment) + _xx_xx____x_xx_x_x_x____("÷¤³\u0085\u009C\u0087Ì\u009Blx>yNF[SS0pug", ""));
							alignmentOpen = true;
						}
						_x__x_x__xx__x_x_xx__xx(html, withLineMarkers, line, block, null);
						if (alignmentOpen)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("", "HÃ\u008BD«y&8A]Ë"));
							alignmentOpen = false;
						}
						// The for loop's increment then moves to the line after this index. Block
						// lines do not update list, quote or previousLineType state.
						lineIndex = block.__x__x__x___xxx_xx_x__x;
						continue;
					}
					// Each level of difference writes one close or one open. For example, going
					// from depth 3 to depth 1 runs the first loop twice.
					if (quoteLevel != previousQuoteLevel)
					{
						while (quoteLevel < previousQuoteLevel)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("", "ðTvåûî²ê\u0010?\u00AD\u0015Ü") + _x_____xx_x_x_xx_x__x_xx);
							previousQuoteLevel--;
						}
						while (quoteLevel > previousQuoteLevel)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("", "") + _x_____xx_x_x_xx_x__x_xx);
							previousQuoteLevel++;
						}
					}
					// For list lines the classifier's indent becomes the list level and indent is
					// reset, so list items get no indent padding below.
					listType = __xx_______xxxxx__x_xx__(lineType);
					if (listType.HasValue)
					{
						listLevel = indent;
						indent = 0;
					}
					else
					{
						listLevel = 0;
					}
					// A change of list kind closes the old list and opens one of the new kind. Any
					// line without a list kind closes a list that is still open.
					if (listType != previousListType)
					{
						if (previousListType.HasValue)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("ÛÁ", "") + _x__x__x_xx__xx___xx_xx_(previousListType.Value, null) + _xx_xx____x_xx_x_x_x____("c", "\u0096À]¨\u0015Txû¶G;") + _x_____xx_x_x_xx_x__x_xx);
						}
						if (listType.HasValue)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("ª", "!\u0096c{ú Ò\u0092¨\"") + _x__x__x_xx__xx___xx_xx_(listType.Value, line) + _xx_xx____x_xx_x_x_x____("\u0093", "") + _x_____xx_x_x_xx_x__x_xx);
						}
					}
					// Nesting follows the level difference one step at a time. For example,
					// previousListLevel 2 and listLevel 0 write two closing strings.
					if (listLevel != previousListLevel)
					{
						while (listLevel < previousListLevel)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("'\r", "\u001D¡8$fEq\u009E") + _x__x__x_xx__xx___xx_xx_(previousListType.Value, null) + _xx_xx____x_xx_x_x_x____("\n", "") + _x_____xx_x_x_xx_x__x_xx);
							previousListLevel--;
						}
						while (listLevel > previousListLevel)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("\u0010", "") + _x__x__x_xx__xx___xx_xx_(listType.Value, line) + _xx_xx____x_xx_x_x_x____("j", "W\u009D]\u0002ý{¾[/") + _x_____xx_x_x_xx_x__x_xx);
							previousListLevel++;
						}
					}
					previousListType = listType;
					previousListLevel = listLevel;
					// The code section opens when a code line follows a non-code line and closes
					// when a non-code line follows a code line.
					if (previousLineType != lineType)
					{
						if (lineType == __x_xxxx_xx__x.Code)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("", ""));
						}
						if (previousLineType == __x_xxxx_xx__x.Code)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("", "v2þ3;ä3ó\u0082S"));
						}
					}
					// A code line is HTML-encoded as a whole, with no span handling, and its
					// marker goes before the line's closing string.
					if (lineType == __x_xxxx_xx__x.Code)
					{
						html.Append(_xx_xx____x_xx_x_x_x____("-|vP\u0013", "¤®þ¾¯ÄËQ") + System.Web.HttpUtility.HtmlEncode(line));
						if (withLineMarkers)
						{
							html.Append($"{__xx_xx__x_xx_____xxx__}{lineIndex}{_____x_xx___x__x__x_xx_x}");
						}
						html.Append(_xx_xx____x_xx_x_x_x____("\u0007m-9!`", "xYjþ?"));
					}
					else
					{
						// This state object is shared by every matcher created for the line's
						// characters. Its field holds the previous character's position and is
						// reset to -1 below.
						_x_x___xxx_xx_xxx_xx____.ce state = new _x_x___xxx_xx_xxx_xx____.ce();
						string classAttribute;
						string extraAttribute;
						// Returns the tag for the line type and sets class and extra attributes. A
						// null class attribute becomes an empty string.
						string tagName = __x_x___x___x_xxx_x____(lineType, out classAttribute, out extraAttribute);
						classAttribute = (classAttribute != null) ? (_xx_xx____x_xx_x_x_x____("§íùýÐÙ\u008C\u009A", "\u001B/\\àÒ") + classAttribute + _xx_xx____x_xx_x_x_x____("Ì", "\nÇ\u0004\u0019[TPB\nÃ#6xÈÄ")) : "";
						string extraAttributeHtml;
						// With line markers on, the two matching extra-attribute values get a
						// suffix picked by a further comparison; all other values use the plain
						// form.
						if ((extraAttribute == _xx_xx____x_xx_x_x_x____("480\0", "´ÍyT¬É/Æ\u0013uú") || extraAttribute == _xx_xx____x_xx_x_x_x____("ugky", "µÞå\u0086p1")) && withLineMarkers)
						{
							string suffix = ((extraAttribute == _xx_xx____x_xx_x_x_x____("", "þ\u0004\u0002ãÏV9p")) ? _xx_xx____x_xx_x_x_x____("Ê·¹¶", "äµ\u0019Æ¿æ×écÙñÄ¸ììê×´Ã\u0007¸Ì") : _xx_xx____x_xx_x_x_x____(";+%2(,<?", "Z°\nD5t\u0081"));
							extraAttributeHtml = ((extraAttribute != null) ? (_xx_xx____x_xx_x_x_x____("ªîÔÊÜ\u0099£«¯¦¯ÞÈ", "o\u0008±m]~Ì\u001A<F") + extraAttribute + _xx_xx____x_xx_x_x_x____(",5sMI]Q\\-pv(\u0007\u001D3\u001F\u001BæçñõÙ\u0080", "çÂI\u001AMËÛ®î\rI") + suffix + _xx_xx____x_xx_x_x_x____("", "ôTõê\u0015k`óg^\u009Fá\u0081")) : "");
						}
						else
						{
							extraAttributeHtml = ((extraAttribute != null) ? (_xx_xx____x_xx_x_x_x____("", "ø_ø\u0091\u001FÍò¿") + extraAttribute + _xx_xx____x_xx_x_x_x____("ñøßÔÀ\u0085\u008Ddb-", "\u000BÌ\u0095fã\u000C")) : "");
						}
						string alignmentAttribute;
						if (alignment == _xx_x_xxx___xx____xxxxxx.Center)
						{
							alignmentAttribute = _xx_xx____x_xx_x_x_x____("F\u000C\u0018\u0012åç\u00ADµýÀÂÇß³ê", "b5wùÖ¥è/\u009B");
						}
						else if (alignment == _xx_x_xxx___xx____xxxxxx.Right)
						{
							alignmentAttribute = _xx_xx____x_xx_x_x_x____("", "\u009DÂåâËÚ");
						}
						else
						{
							alignmentAttribute = "";
						}
						html.Append(_xx_xx____x_xx_x_x_x____("p", "´×Úù©¨¬\u009DÍÀ¹´Ç\u0086¬ÉÝ\u0095ñ\u0090«Í\u0016Þ\vìÂç÷|2@") + tagName + alignmentAttribute + classAttribute + _xx_xx____x_xx_x_x_x____("Ð", "\u0080\u0086é\u0091Ôžâþó¬üÏÑÁù£"));
						if (extraAttributeHtml != null)
						{
							html.Append(extraAttributeHtml);
						}
						// Writes the padding string once per indent unit; list lines always have
						// zero here.
						for (int i = 0; i < indent; i++)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("×\u0081\u0089`f/uqEXA\u0004b3/7~]V^\u000B\u000Fçãª", "I'\u009Bßm\u0005Øê"));
						}
						// Counts opening spans of kind _xxxx_x_xx___x___x____x_. With more than
						// one, the line's characters are wrapped, and the wrapper is closed after
						// the character loop.
						int startCount = 0;
						foreach (_x___xx_x__xxxx_xx____x_ attribute in spanAttributes)
						{
							if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_ && attribute._x_xx__xx_xx__x_xxx_x)
							{
								startCount++;
							}
						}
						bool wrapped = false;
						if (startCount > 1)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("S\u0005\råå²êÔÞÂÐ\u0081á®¸«¯\u008A\u008C\u008DÁ#l}}g\u001DLXR%'}>*\0\u0001\0@¡îãóå\u0089ÎÜÝûåð", "\u0094:é¶f`\u001D"));
							wrapped = true;
						}
						// Each entry pairs a character with its position, which is used for span
						// lookup, selection checks and raw-output decisions.
						List<__xxxxx__xx__x_xxx_xxx> characters = __x_xx__xx_xxx___x___x_x(line, lineType, spanAttributes);
						bool hasContent = false;
						state._xxx_x____xxx_xxxx_x_x_x = -1;
						bool lastWasSpace = false;
						for (int charIndex = 0; charIndex < characters.Count; charIndex++)
						{
							// A new matcher per character carries that character's position; its
							// filter lj picks which span attributes are written before the
							// character.
							_x_x___xxx_xx_xxx_xx____.cf matcher = new _x_x___xxx_xx_xxx_xx____.cf();
							matcher.li = state;
							__xxxxx__xx__x_xxx_xxx character = characters[charIndex];
							matcher._xx_x_____xx___xx__x_xxx = character._x__x_xx_x_x_xx__xx_x_xx;
							if (lineType == __x_xxxx_xx__x.HR)
							{
								break;
							}
							// ToList takes a snapshot of the filtered attributes before any are
							// written.
							foreach (_x___xx_x__xxxx_xx____x_ attribute in spanAttributes.Where(matcher.lj).ToList())
							{
								_x___xx_x__xxxx_xx____x_? linkStart = null;
								if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__ && attribute._x_xx__xx_xx__x_xxx_x)
								{
									// An opening attribute of this kind needs another attribute
									// from FindLinkStart, whose text SpanAttributeToHtml writes
									// into the output.
									linkStart = FindLinkStart(attribute, spanAttributes);
								}
								html.Append(SpanAttributeToHtml(attribute, linkStart, lineIndex));
								if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_)
								{
									hasContent = true;
								}
							}
							if (selection != null)
							{
								// A marker is written when the selection position on this line
								// lies in the range after the previous character's position, up to
								// and including the current one. For example, with the previous
								// position 4, the current 5 and the selection at 5, the marker
								// goes before the character at 5. Because the state starts at -1,
								// position 0 is matched at the first character.
								if (selection._xx___xx_x__x__x_x_x__x._xxx_x__x_xx_xx_x_x_x_ == lineIndex && selection._xx___xx_x__x__x_x_x__x.__xxxx__xx___x___xx____ > matcher.li._xxx_x____xxx_xxxx_x_x_x && selection._xx___xx_x__x__x_x_x__x.__xxxx__xx___x___xx____ <= matcher._xx_x_____xx___xx__x_xxx)
								{
									html.Append(___xxxx__x_xx__x_x_x__);
									selectionWritten = true;
								}
								// The second marker is checked only when ______x__xx_xx__x____xx
								// is true, using the same range rule as the first.
								if (selection.______x__xx_xx__x____xx && selection._xxxxxxx_xx______._xxx_x__x_xx_xx_x_x_x_ == lineIndex && selection._xxxxxxx_xx______.__xxxx__xx___x___xx____ > matcher.li._xxx_x____xxx_xxxx_x_x_x && selection._xxxxxxx_xx______.__xxxx__xx___x___xx____ <= matcher._xx_x_____xx___xx__x_xxx)
								{
									html.Append(_x___x_______xx_x_x_xxxx);
									selectionWritten = true;
								}
							}
							matcher.li._xxx_x____xxx_xxxx_x_x_x = matcher._xx_x_____xx___xx__x_xxx;
							// A '\0' character ends the line's output. It is checked after spans
							// and selection markers, so markers at its position are still written,
							// but hasContent is not set for it.
							if (character.___xx_xxx___ == '\0')
							{
								break;
							}
							// A space at the first index, the second-to-last index, or right after
							// a plain space gets the alternative string. Inside a run the output
							// alternates: three spaces in the middle become plain, alternative,
							// plain.
							if (character.___xx_xxx___ == ' ')
							{
								if (charIndex == 0 || charIndex == characters.Count - 2 || lastWasSpace)
								{
									html.Append(_xx_xx____x_xx_x_x_x____("\u0080ÃÖÈ²ò", "\u0093ÝdÐ®/º"));
									lastWasSpace = false;
								}
								else
								{
									html.Append(' ');
									lastWasSpace = true;
								}
							}
							else
							{
								// Characters at positions covered by spans of kind
								// __xx_x___xxxx_xxx__x_x__ are appended raw; all others are
								// HTML-encoded.
								if (_x_xxxx_x_x__x__xx___.__xx_xxxx__x_xxxx_xx(__x_xx__xx__xxxxxxx__xx.__xx_x___xxxx_xxx__x_x__, character._x__x_xx_x_x_xx__xx_x_xx, spanAttributes))
								{
									html.Append(character.___xx_xxx___.ToString());
								}
								else
								{
									html.Append(System.Web.HttpUtility.HtmlEncode(character.___xx_xxx___.ToString()));
								}
								lastWasSpace = false;
							}
							hasContent = true;
						}
						if (wrapped)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("·½êÐÆÀ\u008B", "³Ù²®Æð´°ïÛ"));
						}
						// A non-HR line that wrote no characters and no spans of the counted kind
						// gets a filler string.
						if (!hasContent && lineType != __x_xxxx_xx__x.HR)
						{
							html.Append(_xx_xx____x_xx_x_x_x____("[\u000C\u0007S½", "ì\u007Fº@l0+¼UÃGÅ3"));
						}
						if (withLineMarkers)
						{
							html.Append($"{__xx_xx__x_xx_____xxx__}{lineIndex}{_____x_xx___x__x__x_xx_x}");
						}
						html.Append(_xx_xx____x_xx_x_x_x____("ßÅ", "d]²o\u001AiYëá¹¦UÚ") + tagName + _xx_xx____x_xx_x_x_x____("\u009A", "82éP¨?u\u008E\u0095") + _x_____xx_x_x_xx_x__x_xx);
					}
					previousLineType = lineType;
				}
				// Closes, in order, an open code section, the remaining list levels, the list
				// itself and the quote levels, reversing the order in which they were opened.
				if (previousLineType == __x_xxxx_xx__x.Code)
				{
					html.Append(_xx_xx____x_xx_x_x_x____("", "v2þ3;ä3ó\u0082S"));
				}
				while (previousListLevel > 0)
				{
					html.Append(_xx_xx____x_xx_x_x_x____("'\r", "\u001D¡8$fEq\u009E") + _x__x__x_xx__xx___xx_xx_(previousListType.Value, null) + _xx_xx____x_xx_x_x_x____("\n", "") + _x_____xx_x_x_xx_x__x_xx);
					previousListLevel--;
				}
				if (previousListType.HasValue)
				{
					html.Append(_xx_xx____x_xx_x_x_x____("ÛÁ", "") + _x__x__x_xx__xx___xx_xx_(previousListType.Value, null) + _xx_xx____x_xx_x_x_x____("c", "\u0096À]¨\u0015Txû¶G;") + _x_____xx_x_x_xx_x__x_xx);
				}
				while (previousQuoteLevel > 0)
				{
					html.Append(_xx_xx____x_xx_x_x_x____("", "ðTvåûî²ê\u0010?\u00AD\u0015Ü") + _x_____xx_x_x_xx_x__x_xx);
					previousQuoteLevel--;
				}
				if (selection != null && !selectionWritten)
				{
					_x_xxx__xxxx__________xx.___xxxxx_xxxxxxxx___x_x_(global::WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xx_xx____x_xx_x_x_x____("\u0087©¦º¸\u0080Ë\u0086\u0096!gzbmQ_\u0012Z55=:.C", "P\r7-m/\u0099\u007F¯îøÛ") + $"{selection}"));
				}
				if (!withLineMarkers)
				{
					// The order matters: ___xx_x_xxx_____x_x_xx__ is first a target, so any
					// inserted by the first Replace, along with those already present, are
					// replaced again by the third Replace.
					return html.ToString().Replace(_xxx_xx_x___x__x_x_xxx__, ___xx_x_xxx_____x_x_xx__).Replace(___x_x___x_x_x___xxx__xx, __x_xx____x_x__x_x_xx_xx)
						.Replace(___xx_x_xxx_____x_x_xx__, _x_x__xx_xx___xx__xx_x__)
						.Replace(_xxx__xxx_xxx___x____x, _xx_xx____x_xx_x_x_x____("ú¯¦ôÜ", "f\u0082\u0008ÕÓÎæNÌ"))
						.Replace(_x_xxxx___xxx_x__xxxxxx_, _xx_xx____x_xx_x_x_x____(">z`vp\u0005O_[2;rt)\u0005\tPG¼¨ýåýÍ\u0094", "±JY¬\u0005æÖ,\u0082"));
				}
				return html.ToString();
			}
		}

		/// <summary>
		/// Counts nesting depth over attributes of kind _xx__xxxx_____x_x_xxx__ and notes the depth
		/// at start. The first closing attribute that brings the depth below that mark is start's
		/// partner. For example, open start (depth 1), open, close (1), close (0) makes the last
		/// close the partner. It then searches backward from the partner for the nearest opening of
		/// kind _xxx__xx_x_x_x__xx____x and returns it. It throws if there is no partner or no such
		/// opening.
		/// </summary>
		private _x___xx_x__xxxx_xx____x_? FindLinkStart(_x___xx_x__xxxx_xx____x_ start, List<_x___xx_x__xxxx_xx____x_> attributes)
		{
			_x___xx_x__xxxx_xx____x_? end = null;
			int depth = 0;
			int startDepth = -1;
			for (int i = 0; i < attributes.Count; i++)
			{
				_x___xx_x__xxxx_xx____x_ attribute = attributes[i];
				if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__)
				{
					if (attribute._x_xx__xx_xx__x_xxx_x)
					{
						depth++;
						if (attribute.Equals(start))
						{
							startDepth = depth;
						}
					}
					else
					{
						depth--;
						if (depth < startDepth)
						{
							end = attribute;
							break;
						}
					}
				}
			}
			if (!end.HasValue)
			{
				throw new Exception(_xx_xx____x_xx_x_x_x____("", ""));
			}
			// IndexOf finds the first entry equal to the partner, and the backward search starts
			// just before it.
			for (int index = attributes.IndexOf(end.Value) - 1; index >= 0; index--)
			{
				if (attributes[index].__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxx__xx_x_x_x__xx____x && attributes[index]._x_xx__xx_xx__x_xxx_x)
				{
					return attributes[index];
				}
			}
			throw new Exception(_xx_xx____x_xx_x_x_x____("¼\u0096!i{boMIGM%4n30\u0002\rQ\u001E\u0010óãð", "\u0080ïÍ\u0017\u007FÄþe\u001B-$£4"));
		}

		/// <summary>
		/// Maps an attribute's kind and its opening or closing flag to a fixed string. Kinds that
		/// carry text encode that text before inserting it. Kinds not matched here, and closing
		/// attributes of the two kinds tested together with the flag, return an empty string.
		/// </summary>
		private string SpanAttributeToHtml(_x___xx_x__xxxx_xx____x_ attribute, _x___xx_x__xxxx_xx____x_? linkStart, int lineIndex)
		{
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("_E\u0013F", "g\u0096¶®Óí\u000Eûd«");
				}
				return _xx_xx____x_xx_x_x_x____("|%p", "èë¢Ï¯xø");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("ISê´", "\u0016\u0084þÛ");
				}
				return _xx_xx____x_xx_x_x_x____("÷»ç", "yª³ó<\n±\u0098");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("\u008A\u0092±õ", "M\u0003'?øî");
				}
				return _xx_xx____x_xx_x_x_x____("Ü\u0092Ð", "¸º¿¬ æ¿8á\u001Dâ");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("zb'e", "Z\u009D\u008DÀZ¨Tb®\u009CCYñÓ");
				}
				return _xx_xx____x_xx_x_x_x____("Ü\u0094Ð", "ÉÄ\u009D´\u0086µÔJï^");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("Ô®Ù®\u00AD®µÙ¯á¸°©ç»æÍÐ", "xùÐ\u0010¬\u0001ºÝ");
				}
				return _xx_xx____x_xx_x_x_x____(">Yí¢7\u009Ce¨\u008D Yz>2y&d\t^V", ",9ÏêXÓÑ\u0004j·Î[\u0011}");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("\0l9$(a", "aO_,ºÑ");
				}
				return _xx_xx____x_xx_x_x_x____("þº¥§à", "\u0014>Êä\u0005ü\u001CyÞ2");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("ÑÛ\u0088vh/", "LF\u0082Øè");
				}
				return _xx_xx____x_xx_x_x_x____("\u000532,k", "àåÒ}¯8");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx__x__x_x_xx____x_x_)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("T@\u0017C", "");
				}
				// The attribute's text is HTML-encoded between the two fixed strings.
				return _xx_xx____x_xx_x_x_x____("+å´²Ø£", "Ìí×ÅÝÃü\u0081¿ä½") + System.Web.HttpUtility.HtmlEncode(attribute.__xxx_____x___xxx____x) + _xx_xx____x_xx_x_x_x____("\u0008\u000F", "u.2TÕ¿V+\u008B¤u");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_ && attribute._x_xx__xx_xx__x_xxx_x)
			{
				return _xx_xx____x_xx_x_x_x____("Àmfu9SUM\u0008\u001E", "õóí¤_`½ÑË§íö") + System.Web.HttpUtility.HtmlEncode(attribute.__x_x_x___x______x) + _xx_xx____x_xx_x_x_x____("K_I", "æQÎbç");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx.___x__x_x_x_x__xx____x_x && attribute._x_xx__xx_xx__x_xxx_x)
			{
				// The text has a fragment removed, is URL-encoded, and is followed by the line
				// index and the attribute's _xx____xxx__x__x_xx_____ value.
				return _xx_xx____x_xx_x_x_x____("V\u008DÕ", "ª\u001B²¨Ô}\u008B") + System.Web.HttpUtility.UrlEncode(attribute.__x_x_x___x______x.Replace(_xx_xx____x_xx_x_x_x____("{|PC\u0008\u0016o", "êÄ\u0013S¯"), "")) + _xx_xx____x_xx_x_x_x____("Ò\u0004ÈÓ¡", "Ù`¸C[Nxk")
							+ $"{lineIndex}" + _xx_xx____x_xx_x_x_x____("X", "\u0004\u001B\u0010EÉy1ï(") + $"{attribute._xx____xxx__x__x_xx_____}" + _xx_xx____x_xx_x_x_x____("\u009B\u009Bàèð", "PÞß£,\u0004\u0004");
			}
			if (attribute.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__)
			{
				if (!attribute._x_xx__xx_xx__x_xxx_x)
				{
					return _xx_xx____x_xx_x_x_x____("39nTJ\\\u0007", "x¯À&ªo/PÛ°\u009B~Z×÷");
				}
				// Uses linkStart's text, so for an opening of this kind linkStart must have a
				// value; the caller supplies one exactly in that case.
				return _xx_xx____x_xx_x_x_x____("àÇìéß\u008EÙîÏ²", "\u0003\u001AßáåZ") + System.Web.HttpUtility.HtmlEncode(linkStart.Value.__x_x_x___x______x) + _xx_xx____x_xx_x_x_x____("ª", "%%½\u008Coò2Kã\u00A0");
			}
			return "";
		}
	}
}
