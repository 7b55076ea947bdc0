/*
 * Renders an inclusive range of document lines into one HTML string. It walks the lines in order
 * and keeps per-line state (previous kind, quote depth, list kind and list depth), so each change
 * between lines writes the matching closing and opening fragments. Each line is fetched and
 * normalised, then either taken from a cache, handed whole to a block renderer that also advances
 * the loop, written character by character as code, or classified and written through its spans
 * and characters. With forEditor set, lines carry id attributes built from a field and the line
 * number. Otherwise hidden lines are handled and a final chain of string replacements runs over
 * the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx;

public partial class _xx__xxxxxx___x_x_x_xxx
{
    /// <summary>
    /// Every encoded literal in this method goes through this wrapper, which hands the text and its
    /// key to WelreLio.EncodedStringTable.Decode.
    /// </summary>
    private static string __xx_x__xx___xxx__xx_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
	/// <summary>
	/// Both firstLine and lastLine are included, so equal values render one line, and a firstLine
	/// above lastLine never runs the loop body. When selection is null, no markers are written and
	/// nothing is reported; the remaining optional arguments are only passed on to the helpers
	/// below.
	/// </summary>
	public string _xxxxx_x_x_x_xx_x_x_x(int firstLine, int lastLine, bool forEditor, bool useCache, __x_x_xxxx___x_xx____xxx selection, Dictionary<string, string> replacements = null, bool suppressHidden = false, Ixlerio.__xxxxxx_x_xx_x___x_xxx.__x_____x___xx__xx__xx__ renderContext = null, string basePath = null, string baseUrl = null, Func<string, bool> linkFilter = null, int? caretId = null)
	{
		// Set whenever either selection marker is written, in the code path or the character path;
		// checked after the loop to report a selection that got no marker.
		bool selectionWritten = false;
		using Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx_x_x______xxx_xx_xxxx blocks = new Ixlerio.__xxxxxx_x_xx_x___x_xxx._xx_x_x______xxx_xx_xxxx(null, this);
		StringBuilder html = new StringBuilder();
		// The previous values describe the last line that reached the kind, quote and list
		// handling. Lines that are blank, cached or rendered as blocks leave them untouched, so
		// the next rendered line is compared with the last one that went through those steps.
		_x_xxxxx__x_x__x_xx_x__x? listKind = null;
		_x_xxxxx__x_x__x_xx_x__x? previousListKind = null;
		_x_xxxxx__x_x__x_xx_x__x previousKind = _x_xxxxx__x_x__x_xx_x__x.Unknown;
		int listDepth = 0;
		int previousListDepth = 0;
		int quoteDepth = 0;
		int previousQuoteDepth = 0;
		// Like quoteDepth, alignment is assigned only by the classification call below, so on
		// code-block lines it keeps the value from the last classified line.
		_x__x__xxxxxx_x__xxxx___ alignment = _x__x__xxxxxx_x__xxxx___.Unknown;
		for (int line = firstLine; line <= lastLine; line++)
		{
			string text = ____x_xx_x____xxx__xxxx_(line);
			// Outside the editor, lines matched by this check are either dropped when
			// suppressHidden is set, or rewritten and given the two fields that the final
			// replacement chain converts at the end.
			if (!forEditor && _x_xx____xx_xxxx_x_x_x(text))
			{
				if (suppressHidden)
				{
					text = null;
				}
				else
				{
					text = ___xxxx__xx__xxx_x_x_x_(text, line);
					text = text.Replace(_xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx, _xx___x__xxx_x__x_x_xxx);
					text = text.Replace(__xx_x__xx___xxx__xx_x("\u0017\u0010", "È¡qMd,|$Ï\u0090"), ____xxxxxxxxx_xxxxxxx__);
				}
			}
			// This call also receives null when suppressHidden dropped the line; the check after
			// it treats null like a blank line.
			text = ___xxx_xxxx_x__xxxx(text);
			// Blank or dropped lines write only an id-bearing fragment in the editor and nothing
			// otherwise, and they skip every state update, so a blank line between two list items
			// does not close the list by itself.
			if (text == null || _xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(text))
			{
				if (forEditor)
				{
					html.Append(__xx_x__xx___xxx__xx_x("´üæüÊ\u008BÑÕ¡´½èþ", "b\u0017;Ó\u0010Ýù_d") + __x______x__xx___xxxx_xx + __xx_x__xx___xxx__xx_x("_¤âö¤\u0082", "Ó\u0083ÑTùk") + $"{______x_____xx_x__xxx___}{line}" + __xx_x__xx___xxx__xx_x("ILE¯ôþôò\u009D", "ÏÒ\u009E*øÛ"));
				}
				continue;
			}
			// Code-block lines skip both the cache and the caller's replacements, so their text is
			// rendered as fetched.
			bool inCodeBlock = ____x_xxxxxxx___x____x__(line);
			if (!inCodeBlock)
			{
				if (useCache)
				{
					// A cache hit is appended as is and ends the line, which also bypasses the
					// block check, the transitions and the selection markers for that line.
					string cached = WelreLio._x_x_xxx__xx__x_xxx_x___._xxxx_xxx_x_x_x_xx___xx_.___x_x_xxx_x___xxxx_(text);
					if (cached != null)
					{
						html.Append(cached);
						continue;
					}
				}
				if (replacements != null)
				{
					// Replacements run one after another in the dictionary's enumeration order on
					// the changing text, so a later key can match text produced by an earlier
					// value; with a→b then b→c, an input a ends as c.
					foreach (KeyValuePair<string, string> replacement in replacements)
					{
						text = text.Replace(replacement.Key, replacement.Value);
					}
				}
			}
			int indent = 0;
			int nesting = 0;
			Ixlerio.__xxxxxx_x_xx_x___x_xxx._x_x_x_____xx_x_x_x__x block = blocks.__xx_xx_xxxxx___xx___xxx(line);
			// Code-block lines are labelled Code without classification; other lines are
			// classified, which also sets alignment, quoteDepth, indent and nesting through the
			// out parameters.
			_x_xxxxx__x_x__x_xx_x__x kind = (inCodeBlock ? _x_xxxxx__x_x__x_xx_x__x.Code : _xxxxx_x___xx___xx_____x.__x_x__x_xxx_x_x_____xxx(text, _____xx____x______x__x_x(line), out alignment, out quoteDepth, out indent, out nesting, _xxx_xxx_x_x_x_xxxx__xxx));
			List<_x_xxxx_x___xxxx__xx__x_> spans = _xxxxx_x___xx___xx_____x._xx____x_x____xxxxxx_xx(text, kind, quoteDepth, indent, ___xxxxxx_x_____x_____xx);
			if (block != null)
			{
				bool aligned = false;
				if (alignment != _x__x__xxxxxx_x__xxxx___.Default)
				{
					html.Append(__xx_x__xx___xxx__xx_x("Ädnx5oWS]]\u0002a", "sóv\u001B\"úÔ»") + _xxxxx_x___xx___xx_____x.___xx_x____xxx___xx_x___(alignment) + __xx_x__xx___xxx__xx_x("\u000CI,('2[\u000E\u0006\u0002PçäüíÅÉÚ\u008E\u009Bý", "ïYúò\u0006\u009E7G\u001FúÊCÔ+Ø"));
					aligned = true;
				}
				_____xx___xxx__xx_x___xx(html, forEditor, selection, text, block, replacements, basePath, baseUrl, caretId);
				if (aligned)
				{
					html.Append(__xx_x__xx___xxx__xx_x("ZB\u0010\u0012ô·", "}mà\u009AlM"));
				}
				line = block.__x_x__xxx___x___xx_xx;
				continue;
			}
			// Entering Code writes an opening fragment and leaving Code writes a closing one, both
			// only on a change of kind. Consecutive code lines therefore share one wrapper, which
			// is closed after the loop if the last line is code.
			if (previousKind != kind)
			{
				if (kind == _x_xxxxx__x_x__x_xx_x__x.Code)
				{
					html.Append(__xx_x__xx___xxx__xx_x("Ë\u008Eth4xNHCD\u0003g<!?\u0015\u001C\u0016\u0006\u000Fíåæ»\u009E\u009BÊÜÊã©½¹¬\u0095ÐÖ\u0098lnt5}JBWP`i#';\t\0\u0010\u0012äëä«¿ÂÊÞÊ¥åð", "©1]¿\u0080ÊÅ"));
				}
				if (previousKind == _x_xxxxx__x_x__x_xx_x__x.Code)
				{
					html.Append(__xx_x__xx___xxx__xx_x("0<~H^\u0011\n\u0012497g", "Î\u0014'\u0002\n-ö²ÙÁ\u001B"));
				}
			}
			// Each loop moves previousQuoteDepth one level at a time, writing one fragment per
			// level: going from 3 to 1 writes two closing fragments, from 0 to 2 writes two
			// opening ones, and previousQuoteDepth ends equal to quoteDepth.
			if (quoteDepth != previousQuoteDepth)
			{
				for (; quoteDepth < previousQuoteDepth; previousQuoteDepth--)
				{
					html.Append(__xx_x__xx___xxx__xx_x("", "") + __x___x_x_x_xxx_xx______);
				}
				for (; quoteDepth > previousQuoteDepth; previousQuoteDepth++)
				{
					html.Append(__xx_x__xx___xxx__xx_x("²÷ðÌÉÚÉÊ©¹±û\u0081\u0085\u0091\u0084\u008D;/vwMJ[FK*86x_", "") + __x___x_x_x_xxx_xx______);
				}
			}
			// For list kinds, the line's nesting becomes the list depth and is cleared, so list
			// lines get no nesting fragments in the paragraph path; other kinds force list depth
			// 0.
			listKind = _x_x_xxxx_xxx____x_xxxx_(kind);
			if (listKind.HasValue)
			{
				listDepth = nesting;
				nesting = 0;
			}
			else
			{
				listDepth = 0;
			}
			// Equals on the nullable compares values, with two nulls equal; a change closes the
			// old list kind and opens the new one before the depth is adjusted.
			if (!listKind.Equals(previousListKind))
			{
				if (previousListKind.HasValue)
				{
					html.Append(__xx_x__xx___xxx__xx_x("·½", "") + ___x__x_xxxxx____xx__xx_(previousListKind.Value) + __xx_x__xx___xxx__xx_x("R", "©\u009Ai¾ké78Ã") + __x___x_x_x_xxx_xx______);
				}
				if (listKind.HasValue)
				{
					html.Append(__xx_x__xx___xxx__xx_x("?", "o|ÍIÙ%Ûö\u0012") + ___x__x_xxxxx____xx__xx_(listKind.Value, text) + __xx_x__xx___xxx__xx_x("·", "À¾î\u001B\u0087æû\u0089°RéÕ") + __x___x_x_x_xxx_xx______);
				}
			}
			// previousListKind still holds the older kind here, since it is updated only after
			// this step. A depth above 0 is only ever stored together with a list kind, so the
			// Value calls never meet an empty kind: shrinking needs previousListDepth above 0 and
			// growing needs listDepth above 0.
			if (listDepth != previousListDepth)
			{
				for (; listDepth < previousListDepth; previousListDepth--)
				{
					html.Append(__xx_x__xx___xxx__xx_x("39", "~ÑzD\u008C\u001BÈG@") + ___x__x_xxxxx____xx__xx_(previousListKind.Value) + __xx_x__xx___xxx__xx_x("å", "ÕM\u009E\u001AÆ.MÍã") + __x___x_x_x_xxx_xx______);
				}
				for (; listDepth > previousListDepth; previousListDepth++)
				{
					html.Append(__xx_x__xx___xxx__xx_x("\u0084", "") + ___x__x_xxxxx____xx__xx_(listKind.Value, text) + __xx_x__xx___xxx__xx_x("\n", "êN\u000Eìä_6µ)£DÄ") + __x___x_x_x_xxx_xx______);
				}
			}
			previousListKind = listKind;
			previousListDepth = listDepth;
			if (kind == _x_xxxxx__x_x__x_xx_x__x.Code)
			{
				if (forEditor)
				{
					html.Append(__xx_x__xx___xxx__xx_x("\u009CÔÞÔÒã©½¹¬\u0095ÐÖ", "Ò\u0017=yv[") + __x______x__xx___xxxx_xx + __xx_x__xx___xxx__xx_x("", "ï¸ZZ#\u0082Ð}£1.i") + $"{______x_____xx_x__xxx___}{line}" + __xx_x__xx___xxx__xx_x("ÔÃ", ""));
				}
				html.Append(__xx_x__xx___xxx__xx_x("Ù\u009CÍ", ""));
				// The index runs to text.Length inclusive so that a selection point at the end of
				// the line still gets a marker; only indexes below the length append an encoded
				// character.
				for (int index = 0; index <= text.Length; index++)
				{
					// The first selection point is always checked and the second only when the
					// selection's flag is set; each writes its own marker built from caretId.
					if (selection != null)
					{
						if (selection._x__xxxx__xxx_xx____x_.__xx__xxx___x__x_x_____ == line && selection._x__xxxx__xxx_xx____x_._xx___x__x___x__x_x_____ == index)
						{
							html.Append(____x_____x_x__x___x__(caretId));
							selectionWritten = true;
						}
						if (selection._xxx_x_x__xxxxx___xx__ && selection.__x_______x__xxxx__xx_x_.__xx__xxx___x__x_x_____ == line && selection.__x_______x__xxxx__xx_x_._xx___x__x___x__x_x_____ == index)
						{
							html.Append(__xxxx__x_____xxx_x_x___(caretId));
							selectionWritten = true;
						}
					}
					if (index < text.Length)
					{
						html.Append(HttpUtility.HtmlEncode(text[index]));
					}
				}
				// An empty code line gets an extra fragment, and the fragment written after the
				// closing fragment is skipped for it.
				bool isEmpty = text.Length == 0;
				if (isEmpty)
				{
					html.Append(__xx_x__xx___xxx__xx_x("ýª½ùã", ""));
				}
				if (forEditor)
				{
					if (line == _xx___xx___xx_xx_x___xx - 2)
					{
						html.Append(_xx_xx_xx___xx_xx__xxxx);
					}
					if (line == 2)
					{
						html.Append(______xxxx_x____xxxx_x_);
					}
				}
				html.Append(__xx_x__xx___xxx__xx_x("{a%b", ""));
				if (!isEmpty)
				{
					html.Append(__xx_x__xx___xxx__xx_x("*", "\u0019ÏoÇA|j\u0016v"));
				}
				if (forEditor)
				{
					html.Append(__xx_x__xx___xxx__xx_x("®¶Ó×ÏÛ\u0082", ""));
				}
			}
			else
			{
				// The tag helper returns the element name and, through out parameters, an optional
				// class and marker; a null class adds no attribute text.
				string tag = ______xx__x_xxx__xxx___(kind, out var cssClass, out var marker);
				cssClass = ((cssClass != null) ? (__xx_x__xx___xxx__xx_x("U\u001Fïëâë¢\u0084", "2¡\u0097\n\u0090#Ìb") + cssClass + __xx_x__xx___xxx__xx_x("²", "lË§°\u0089^I6\u000C")) : "");
				string prefix;
				// Two marker values get an editor-only prefix that carries a state string chosen
				// by a third comparison. Any other non-null marker uses the plain prefix, and a
				// null marker gives no prefix.
				if ((marker == __xx_x__xx___xxx__xx_x("CA[Y", "²¤\u000EÁÜ") || marker == __xx_x__xx___xxx__xx_x("\u0087\u0095ff", "PÕ]p\u008B;")) && forEditor)
				{
					string state = ((marker == __xx_x__xx___xxx__xx_x("M/#!", "ì¿i#XÊ\"H")) ? __xx_x__xx___xxx__xx_x("ÿàìÅ", "\u001AtÌ0\u0080ð»{") : __xx_x__xx___xxx__xx_x("ÖÖÒ¶©", "\t§ß Ä@.Æ\u000FXeÛ;\u0008"));
					prefix = ((marker != null) ? (__xx_x__xx___xxx__xx_x("¬äîÄÂ\u0093Ù\u00AD©¼¥àÆ", "\u0080¤\u0005f\u001D:(Þ¤z öå") + marker + __xx_x__xx___xxx__xx_x("", "") + state + __xx_x__xx___xxx__xx_x("ÂÐÇ='|f|J\u0015", "")) : null);
				}
				else
				{
					prefix = ((marker != null) ? (__xx_x__xx___xxx__xx_x("", "") + marker + __xx_x__xx___xxx__xx_x("\u00AD´£\u0098\u0084ÁÉ¡©ð", "!¢þÌUAÊþ0öüÕ\u008A@")) : null);
				}
				// Center and Right each pick their own style text; every other alignment adds
				// none.
				string alignStyle = ((alignment != _x__x__xxxxxx_x__xxxx___.Center) ? ((alignment == _x__x__xxxxxx_x__xxxx___.Right) ? __xx_x__xx___xxx__xx_x("", "\tQJ:") : "") : __xx_x__xx___xxx__xx_x("", "Äzwnß\u0018úãí\u008E¤"));
				string idAttribute = "";
				if (forEditor)
				{
					idAttribute = __xx_x__xx___xxx__xx_x("\u0010TR$? gC", "÷az\\iñyR") + __x______x__xx___xxxx_xx + __xx_x__xx___xxx__xx_x("\u0089\u0092Ð¤úì", "") + $"{______x_____xx_x__xxx___}{line}" + __xx_x__xx___xxx__xx_x("©", "");
				}
				string before = "";
				string after = "";
				// Only editor HR lines get the extra before and after fragments; the character
				// loop stops at once for HR, so these lines carry no content.
				if (forEditor && kind == _x_xxxxx__x_x__x_xx_x__x.HR)
				{
					before = __xx_x__xx___xxx__xx_x("·áéÁÉ\u008EÖÐ¢¹¢åý\u008F\u0083\u0082\u009AocuhpUD@R-'ri", "%Â8k½§n¶ò");
					after = __xx_x__xx___xxx__xx_x("\u009C\u0088ÝÅÝ\u00ADô", "\u0081\\öË");
				}
				html.Append(before + __xx_x__xx___xxx__xx_x("\u0088", "") + tag + alignStyle + cssClass + idAttribute + __xx_x__xx___xxx__xx_x("ø", "Áº¦£Ì\u0017®Ý"));
				if (prefix != null)
				{
					html.Append(prefix);
				}
				// Non-list lines write one fragment per nesting level ahead of their content.
				for (int i = 0; i < nesting; i++)
				{
					html.Append(__xx_x__xx___xxx__xx_x("={\u007Fws\u0004H^X34sw(\u0002\u0008SFC©þäúÌ\u0097", "Ã9L·¬\u000F\u0084¾Ó¿"));
				}
				// Each entry carries a character and a position. Spans are written by comparing
				// their positions with the gap between the previous entry's position and this
				// one's.
				List<_xx__xxxxxx___x_x_x_xxx._xxx_x_____xxx_xxxx_x_> characters = __x___x___xxxxx_xx_x_xx_(text, kind, spans, false);
				bool hasContent = false;
				int previousPosition = -1;
				bool afterSpace = false;
				for (int charIndex = 0; charIndex < characters.Count; charIndex++)
				{
					// Just before the last entry of a list with at least two entries, an extra
					// fragment is written ahead of that entry's spans.
					if (charIndex == characters.Count - 1 && charIndex > 0)
					{
						html.Append(__xx_x__xx___xxx__xx_x("$0U]UU|", "\u001BÞ·f\u009CTõæ\u000F"));
					}
					_xx__xxxxxx___x_x_x_xxx._xxx_x_____xxx_xxxx_x_ character = characters[charIndex];
					int position = character.__xx_xx_x_______xxxxxxx_;
					if (kind == _x_xxxxx__x_x__x_xx_x__x.HR)
					{
						break;
					}
					List<_x_xxxx_x___xxxx__xx__x_[]> groups = new List<_x_xxxx_x___xxxx__xx__x_[]>();
					// Spans whose position lies after previousPosition and at or before position
					// belong to this entry. If a span of either split kind lies there, the range
					// is cut at its position into two groups, so for previousPosition 3, position
					// 7 and a split span at 5 the groups run from 3 to 5 and from 5 to 7.
					_x_xxxx_x___xxxx__xx__x_? split = spans.FirstOrDefault((_x_xxxx_x___xxxx__xx__x_ s) => s._x_xx_xx__x_xxxxx_xxx_xx > previousPosition && s._x_xx_xx__x_xxxxx_xxx_xx <= position && (s._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx._x_x_xxx_xxx_x_x___x___ || s._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx.__xx____xxx___x_x_xxx));
					if (split.HasValue)
					{
						groups.Add(_x_xxx_x_x_x__xxxx__xx_(spans, previousPosition, split.Value._x_xx_xx__x_xxxxx_xxx_xx));
						groups.Add(_x_xxx_x_x_x__xxxx__xx_(spans, split.Value._x_xx_xx__x_xxxxx_xxx_xx, position));
					}
					else
					{
						groups.Add(_x_xxx_x_x_x__xxxx__xx_(spans, previousPosition, position));
					}
					foreach (_x_xxxx_x___xxxx__xx__x_[] group in groups)
					{
						// Within a group, an opener and a closer of the same kind cancel when that
						// kind is not the zero-valued member, and each closer is matched at most
						// once. The remaining closers are written before the remaining openers,
						// and openers of one kind look up a partner span first.
						_x_xxxx_x___xxxx__xx__x_[] active = _x_xxx_x_x_x__xxxx__xx_(group, previousPosition, position);
						List<_x_xxxx_x___xxxx__xx__x_> opened = active.Where((_x_xxxx_x___xxxx__xx__x_ s) => s.__xx__x_xxx__xxx_x_xxx_).ToList();
						List<_x_xxxx_x___xxxx__xx__x_> closed = active.Where((_x_xxxx_x___xxxx__xx__x_ s) => !s.__xx__x_xxx__xxx_x_xxx_).ToList();
						List<_x_xxxx_x___xxxx__xx__x_> cancelled = new List<_x_xxxx_x___xxxx__xx__x_>();
						foreach (_x_xxxx_x___xxxx__xx__x_ opener in opened)
						{
							_x_xxxx_x___xxxx__xx__x_? match = closed.FirstOrDefault((_x_xxxx_x___xxxx__xx__x_ s) => s._x_xx_x__x__xx_x_x_xxx == opener._x_xx_x__x__xx_x_x_xxx);
							if (match.HasValue && (uint)match.Value._x_xx_x__x__xx_x_x_xxx > 0u)
							{
								closed.Remove(match.Value);
								cancelled.Add(opener);
							}
						}
						opened.RemoveAll((_x_xxxx_x___xxxx__xx__x_ s) => cancelled.Contains(s));
						foreach (_x_xxxx_x___xxxx__xx__x_ span in closed)
						{
							html.Append(_________xx_x_xx____(span, null, line, renderContext, basePath, baseUrl, linkFilter));
						}
						foreach (_x_xxxx_x___xxxx__xx__x_ span in opened)
						{
							_x_xxxx_x___xxxx__xx__x_? partner = null;
							if (span._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx._xx_xx_x_x_x___x______)
							{
								partner = _x__xx_xxxx______x__x__x(span, spans);
							}
							html.Append(_________xx_x_xx____(span, partner, line, renderContext, basePath, baseUrl, linkFilter));
							// An opener of the first split kind counts as content, so a line
							// holding only that span gets no filler fragment.
							if (span._x_xx_x__x__xx_x_x_xxx == _xxxx_x__x_x__x_x_x_xx._x_x_xxx_xxx_x_x___x___)
							{
								hasContent = true;
							}
						}
					}
					// Here markers go at the first entry whose range holds the selection column,
					// using the same exclusive-start, inclusive-end test as the spans.
					if (selection != null)
					{
						if (selection._x__xxxx__xxx_xx____x_.__xx__xxx___x__x_x_____ == line && selection._x__xxxx__xxx_xx____x_._xx___x__x___x__x_x_____ > previousPosition && selection._x__xxxx__xxx_xx____x_._xx___x__x___x__x_x_____ <= position)
						{
							html.Append(____x_____x_x__x___x__(caretId));
							selectionWritten = true;
						}
						if (selection._xxx_x_x__xxxxx___xx__ && selection.__x_______x__xxxx__xx_x_.__xx__xxx___x__x_x_____ == line && selection.__x_______x__xxxx__xx_x_._xx___x__x___x__x_x_____ > previousPosition && selection.__x_______x__xxxx__xx_x_._xx___x__x___x__x_x_____ <= position)
						{
							html.Append(__xxxx__x_____xxx_x_x___(caretId));
							selectionWritten = true;
						}
					}
					previousPosition = position;
					// A character equal to '\0' ends the loop after its spans and markers, without
					// being written and without setting hasContent.
					if (character._x___x____x____x_______x == '\0')
					{
						break;
					}
					// The first entry, the second-to-last entry and any space right after a plain
					// space get the fragment; other spaces are plain. Spaces at entries 3, 4 and 5
					// of a longer line write a space, the fragment, then a space.
					if (character._x___x____x____x_______x == ' ')
					{
						if (charIndex == 0 || charIndex == characters.Count - 2 || afterSpace)
						{
							html.Append(__xx_x__xx___xxx__xx_x("+zyQY\u000B", "¤èÏ¯~\u001Cïàn¤"));
							afterSpace = false;
						}
						else
						{
							html.Append(' ');
							afterSpace = true;
						}
					}
					else
					{
						// Inside a span of the listed kind, the character is appended unencoded.
						// Elsewhere it is HTML-encoded, with an extra fragment written first when
						// it is the first entry.
						if (_xxxxx_x___xx___xx_____x.____xxx___xx_xxxxxx__x_x(_xxxx_x__x_x__x_x_x_xx._xx____xx____xxx_x___x, character.__xx_xx_x_______xxxxxxx_, spans))
						{
							html.Append(character._x___x____x____x_______x.ToString());
						}
						else
						{
							if (charIndex == 0)
							{
								html.Append(__xx_x__xx___xxx__xx_x("y?#;\u000FH\u001C\u0002\u0004èî¯»ÄÎÝÅÐ¢³ëø¶\u0088\u0081\u009D\u0095f11nzTY]X#%}62\u000C\u000B\u001D@¡êàâéËÆ\u0089\u009Bþ", "è×)["));
							}
							html.Append(HttpUtility.HtmlEncode(character._x___x____x____x_______x.ToString()));
						}
						afterSpace = false;
					}
					hasContent = true;
				}
				// hasContent stays false only when no entry reached the end of the loop body and
				// no content opener was written; such lines get a filler fragment, except HR
				// lines.
				if (!hasContent && kind != _x_xxxxx__x_x__x_xx_x__x.HR)
				{
					html.Append(__xx_x__xx___xxx__xx_x("\u0091ÖÉí÷", "ì\u0005FuJä\u0005ð"));
				}
				// The element is closed with the same tag, followed by the HR after-fragment,
				// which is empty for other lines, and the same trailing field used after list and
				// quote fragments.
				html.Append(__xx_x__xx___xxx__xx_x("@¬", "!\u00013'4") + tag + __xx_x__xx___xxx__xx_x("´", "") + after);
				html.Append(__x___x_x_x_xxx_xx______);
			}
			previousKind = kind;
		}
		if (previousKind == _x_xxxxx__x_x__x_xx_x__x.Code)
		{
			html.Append(__xx_x__xx___xxx__xx_x("", "óý\u001D\u0017{"));
		}
		// If a selection was given but no marker was written for it, a message with the
		// selection's text is formatted and passed on with a numeric code; the HTML is still
		// returned.
		if (selection != null && !selectionWritten)
		{
			_xxx____xxx__xx_xx_xx_x.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__xx_x__xx___xxx__xx_x("@l}wGM\u0010CQe#&.\u0011\u001D\u001BV\u001EñùáöÒ\u0087", "{\u00A0ç\u00021ô") + $"{selection}", Array.Empty<object>()), 3075);
		}
		// Editor output is returned as built. Otherwise the chain runs in order, so the first
		// step's new value is replaced again by the third step. The two fields added to hidden
		// lines are converted last.
		if (!forEditor)
		{
			return html.ToString().Replace(____x_x_x___x___x_x_x__x, _xx__x___x_xxx_xx__xx__).Replace(_xxxx___x_xx__x_xx_x_xx, _xxx__x____xxxx_x__xx)
				.Replace(_xx__x___x_xxx_xx__xx__, _xxx__x_xx_xx_x_x____)
				.Replace(_xx___x__xxx_x__x_x_xxx, __xx_x__xx___xxx__xx_x("ªÿÖ\u0084\u008C", "<\u0099Ñî\u007Fð\n"))
				.Replace(____xxxxxxxxx_xxxxxxx__, __xx_x__xx___xxx__xx_x("´üæüÊ\u008BÑÕ¡´½èþ\u0097\u008B\u0093Ú>;!flBD\u000F", "8Éf ªq©"));
		}
		return html.ToString();
	}
}
