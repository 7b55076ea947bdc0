/*
 * Works out and applies text edits for an editor sheet. One method computes the replacement for a
 * command from the text before a range, either by rendering the enclosing block through a separate
 * organizer or by matching the prefix against fixed rules. A pair of methods replaces a span while
 * touching only the characters that actually differ. Further methods save a bitmap into a file and
 * insert markup that refers to it, or convert incoming text and hand it on either as parsed blocks
 * or as a single string insertion.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxx_x_x____xx___xxxx_x_.__x_x_x_xx_xx__xx__x__;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx;

public partial class _xxxx___x_xx_x__x_xxx_ : IIxlerioSheet, IDisposable {

	/// <summary>
	/// Returns the replacement for the text before the range start on its line, or null when no
	/// rule applies. isRendered and replacesText are set to true only when the block path produces
	/// output.
	/// </summary>
	internal string _x__xxxxxx__xxxxxxx___x_(string command, Ixlerio._xxx__x_x__x_xxxx_xxxx.__x_x_xxxx___x_xx____xxx range, out bool isRendered, out bool replacesText) {
		string rendered;
		// Keeps the start line's characters from column 0 up to the start column.
		string linePrefix = _xx_xx_x_x_x_xxxx_xx_x_.____x_xx_x____xxx__xxxx_(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____).Substring(0, range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____);
		isRendered = false;
		replacesText = false;
		string result = null;
		if (!_xx_xx_x_x_x_xxxx_xx_x_.____xx___x_____x_x__x_xx || _xx_xx_x_x_x_xxxx_xx_x_.____x_xxxxxxx___x____x__(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____)) {
			// direct (or preceed .tex) input
			return linePrefix;
		}
		// When this check on the range start and end passes, the whole enclosing block is rendered
		// and the method returns from inside this branch.
		if (_xx_xx_x_x_x_xxxx_xx_x_._x__xx_x_x_xx__xx_xx__x(range._xx_x_x_xx_xx_x___xx_, range._x_xxx__xx___xxxx__x__x)) {
			int blockStart;
			string delimiter;
			string blockText = _xx_xx_x_x_x_xxxx_xx_x_.__x____xxxxxxxxxxx_xxxx(range._xx_x_x_xx_xx_x___xx_, true, out blockStart, out delimiter);
			// Both offsets are measured from blockStart so that they index into blockText.
			int startOffset = range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____ - blockStart, endOffset = range._x_xxx__xx___xxxx__x__x._xx___x__x___x__x_x_____ - blockStart;
			// The end marker goes in first because it sits at or after startOffset, so inserting
			// it leaves startOffset valid. Every occurrence of delimiter is removed only after
			// both markers are placed.
			string markedText = blockText.Insert(endOffset, Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx._xxxx__x_xx_xxxx__xx__x_).Insert(startOffset, Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__xxx_xx___xx______x__x_).Replace(delimiter, "");
			rendered = null;
			// rendered is written only inside this callback. If the command yields null output,
			// rendered stays null, nothing is replaced and the method returns null.
			__x___xx_x_x_xxx__x_xxx._____xx_xxxxxxx_xxxx_x(markedText, true, organizer =>
			{
				// Copies this object's flag to the organizer, so the command runs under the same
				// setting.
				organizer.____xxx__xx___x_x__xxx = _x_xxx_xxxxxxxx_x_xx_x.____xxx__xx___x_x__xxx;
				string output; bool isHtml, inserted;
				output = organizer._xxx_x_____xxx__xx__x_(command, organizer.___x_xxxx__xx_xx_xxx_x, out isHtml, out inserted);
				if (output != null)
				{
					// Replaces the organizer's text from column 0 of the selection line up to the
					// selection start with the command output.
					organizer.___x_xxx____xxx_xx_xxxxx(output, new Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_(organizer.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____, 0), organizer.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, out inserted, false);
					Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ blockBegin, blockEnd;
					organizer.___x_x_x_x_x_xxx__xxx_xx._xx_x_xxx__x_x_x_xx____(organizer.___x_x_x_x_x_xxx__xxx_xx._x___x_xxx_x__x_x____x__, true, out blockBegin, out blockEnd);
					// Reads the rendered text from the found block begin up to the selection
					// start.
					rendered = organizer.___x_x_x_x_x_xxx__xxx_xx.__xxxx_xxx___x____xx_x(blockBegin, organizer.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, false);
				}
			});
			if (rendered != null)
			{
				rendered = rendered.Replace(_xxx__x___x__xxx____x___("í", "yÞZ5úÆ<å\u0003(\u0013"), _xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx);
				// Keeps linePrefix only before blockStart and puts the rendered text there. For
				// example, linePrefix "> abc" with blockStart 2 and rendered "X" gives "> X".
				result = linePrefix.Remove(blockStart);
				result = result.Insert(blockStart, rendered);
				isRendered = true;
				replacesText = true;
			}
			return result;
		}
		// Rule-based path: for each command, the exact prefix or its ending selects a fixed
		// result.
		if (_x_xxx_xxxxxxxx_x_xx_x.____xxx__xx___x_x__xxx)
		{
			if (command == _xxx__x___x__xxx____x___("I", "à\u008Fúý\u001D|æ"))
			{
				// The lengths are odd because each escaped "\#" takes two characters, plus a
				// trailing space. "\\# " is 3 characters and six levels, "\\#\\#\\#\\#\\#\\# ", is
				// 13. In the case-3 guard a ',' second character passes but matches no inner case,
				// so result stays null.
				if (linePrefix is not null) switch (linePrefix.Length)
					{
						case 3 when linePrefix[1] is ',' or '*' or '-' or '+' or '>' or '#':
							switch (linePrefix)
							{
								case "\\* ": result = _xxx__x___x__xxx____x___("AR", "\u0080Y¤ì\u001BE´\t6æÍ"); break;
								case "\\- ": result = _xxx__x___x__xxx____x___("ÀÔ", "º\u0093r-ÃYê\u008FÔ"); break;
								case "\\+ ": result = _xxx__x___x__xxx____x___("\u008C\u008E", ""); break;
								case "\\> ": result = _xxx__x___x__xxx____x___("\u0084á", ""); break;
								case "\\# ": result = _xxx__x___x__xxx____x___("\u0002\u0008", "¶¡bfÛ"); break;
							} break;
						case 5 when linePrefix is "\\#\\# ": result = _xxx__x___x__xxx____x___("\u000C\u0015\u001D", "÷`ûÚ\\\u007FáÂÁÐ\u000C\u009D"); break;
						case 7 when linePrefix is "\\#\\#\\# ": result = _xxx__x___x__xxx____x___("Ø )1", ""); break;
						case 9 when linePrefix is "\\#\\#\\#\\# ": result = _xxx__x___x__xxx____x___("\u009Eçèñù", ""); break;
						case 11 when linePrefix is "\\#\\#\\#\\#\\# ": result = _xxx__x___x__xxx____x___("hqzCDN", "ò\u0099ðÍ§vgC\u00AD1"); break;
						case 13 when linePrefix is "\\#\\#\\#\\#\\#\\# ": result = _xxx__x___x__xxx____x___("ÀÉÒÛ#$.", "y\u0010îk´J½/Õ"); break;
					}
				// This test runs after the switch, so a match here overrides any result set above.
				if (linePrefix.EndsWith(_xxx__x___x__xxx____x___("6_X", "")))
				{
					// Drops the last three characters of the prefix and appends another string
					// before the prefix is parsed as a numbered marker.
					linePrefix = $"{linePrefix.Remove(linePrefix.Length - 3)}{_xxx__x___x__xxx____x___("\"3", "r<J\u0013ltï\u008CX¢ý{0")}";
					int markerLength, number; string bullet; _x__x__xxxxxx_x__xxxx___ lineInfo;
					// Gets the list kind for the owning object's current selection, from its start
					// to its end.
					_x_xxxxx__x_x__x_xx_x__x listKind = _xx_xx_x_x_x_xxxx_xx_x_._x__x__x_______x___xx__(_x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_, _x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._x_xxx__xx___xxxx__x__x, out lineInfo, false);
					// A result is produced only when the parse succeeds and the current list is
					// not BulletOrdered. It is built from the parsed bullet and number.
					if (Ixlerio._xxx__x_x__x_xxxx_xxxx._xxxxx_x___xx___xx_____x._xx_____xxxx__x_____x_xx(linePrefix, out _, out number, out markerLength, out bullet) && listKind != _x_xxxxx__x_x__x_xx_x__x.BulletOrdered)
					{
						result = $"{bullet}{number}{_xxx__x___x__xxx____x___("¦¯", "")}";
					}
				}
			}
			else if (command == _xxx__x___x__xxx____x___("\u001E\u0014", "v{äkÏ"))
			{
				if (linePrefix == _xxx__x___x__xxx____x___("\u0006KH3-]ØÖ", "8D£:[q»l") || linePrefix == _xxx__x___x__xxx____x___("xp\u0012e\u001D", "") || linePrefix == _xxx__x___x__xxx____x___("F1/[ÞÔ", "") || linePrefix == _xxx__x___x__xxx____x___("\u009Açô\u0087¹µ\u00AD", "Ä)vbØÎñÚ") || linePrefix == _xxx__x___x__xxx____x___("5++#", "") || linePrefix == _xxx__x___x__xxx____x___("\u000Bnb\u001C\u001A", ""))
				{
					result = _xxx__x___x__xxx____x___("\u0088\u008C", ",O>ë\u0007\u0091Ë");
				}
				else if (linePrefix == _xxx__x___x__xxx____x___("\u0001NK.\"øÛÓ", "\u0013a/¹") || linePrefix == _xxx__x___x__xxx____x___(",,\u0006ÙÑ", " 3ö&M*t\u009B\u001B") || linePrefix == _xxx__x___x__xxx____x___("ÿº¶\u008C§^", "G?ßy\u0008ý±ü"))
				{
					result = _xxx__x___x__xxx____x___("\u0018\u001A", "");
				}
			}
			else if (command == _xxx__x___x__xxx____x___("S;", "{ÀzXìÓÎ´"))
			{
				if (linePrefix == _xxx__x___x__xxx____x___("÷\u009F\u0094í", "") || linePrefix == _xxx__x___x__xxx____x___("J2XQ", "") || linePrefix == _xxx__x___x__xxx____x___("", "dt\u0010¸¾ª)f.Ú9\r¦ÂyÏ") || linePrefix == _xxx__x___x__xxx____x___("\u0086Ì´ÂÛ", "") || linePrefix == _xxx__x___x__xxx____x___("¯Õ½Ë³", "1gá\u0008\u0082") || linePrefix == _xxx__x___x__xxx____x___("³ÛÐY!", "\u0084ã~\t7iBÁrD«K") || linePrefix == _xxx__x___x__xxx____x___("ÌºÂ\u0088ð\u009E", ""))
				{
					result = _xxx__x___x__xxx____x___("", "");
				}
			}
			else if (command == _xxx__x___x__xxx____x___("W6", "*6\u00A0\nD"))
			{
				string suffix = _xxx__x___x__xxx____x___("\u008Bú¹È", "âi\u0016uà\u0012");
				// The length check keeps Substring in range when the prefix is shorter than the
				// suffix.
				if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix)
				{
					result = $"{_xxx__x___x__xxx____x___("xG", "tç÷\u0008@\u0080H¹=ºZ")}{Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__x______xx___x_x__xx_}{_xxx__x___x__xxx____x___(".5", "")}";
				}
			}
		}
		else if (command == _xxx__x___x__xxx____x___("Ü", "ÁC/M\u0086ð¸sF"))
		{
			if (linePrefix == _xxx__x___x__xxx____x___("»¸Ä\u0086ð", "") || linePrefix == _xxx__x___x__xxx____x___("$¦Ð", "p»°¢Ð\t\u0080") || linePrefix == _xxx__x___x__xxx____x___(">~\u000Cn", "\u008D~Ù8.r¿\u0003)") || linePrefix == _xxx__x___x__xxx____x___("", "") || linePrefix == _xxx__x___x__xxx____x___("2-", "WúÛ;\"?\u00A0\u009B") || linePrefix == _xxx__x___x__xxx____x___("\u0017e\u0018", "/{:R\u0008"))
			{
				result = _xxx__x___x__xxx____x___("\u001A\u001E", "");
			}
			else if (linePrefix == _xxx__x___x__xxx____x___("¥¶ÆÜö", "Ï!)u\u001BZ5") || linePrefix == _xxx__x___x__xxx____x___("ñÉå", "$Ë^\\¢e") || linePrefix == _xxx__x___x__xxx____x___("ZÚðÒ", ""))
			{
				result = _xxx__x___x__xxx____x___("¸º", "5ê\u0083ï÷");
			}
		}
		// Null here means no rule matched, and isRendered and replacesText stay false.
		return result;
	}
	/// <summary>
	/// Forwards to the private overload with mergeUndo false.
	/// </summary>
	public void __x___x__x_xx___xx__xx__(string text, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ start, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ end, out bool changed, bool keepSelection = false)
	{
		__x___x__x_xx___xx__xx__(text, start, end, out changed, keepSelection, false);
	} private void __x___x__x_xx___xx__xx__(string text, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ start, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ end, out bool changed, bool keepSelection, bool mergeUndo)
	{
		// When the span already holds exactly text, the method returns with changed false and
		// makes no edit.
		changed = false; string current = _xx_xx_x_x_x_xxxx_xx_x_.__xxxx_xxx___x____xx_x(start, end, false);
		if (current == text) return;
		// The suffix is measured on what follows the common prefix, so prefix and suffix never
		// overlap. For current "abcXdef" and text "abcYYdef": prefix 3, remainders "Xdef" and
		// "YYdef", suffix 3.
		int prefixLength = __xxx__xx_x__x_x__xxx_x_(current, text), suffixLength = _x_x__x_____x__x__x_x_(current[prefixLength..], text[prefixLength..]), newLength, oldLength;
		if (prefixLength > 0 || suffixLength > 0)
		{
			// In that example newLength = 8 - 6 = 2 and oldLength = 7 + 2 - 8 = 1, so only "X" is
			// replaced, by "YY".
			newLength = Math.Max(0, text.Length - (prefixLength + suffixLength));
			oldLength = Math.Max(0, current.Length + newLength - text.Length);
			text = text.Substring(prefixLength, newLength);
			start = _xx_xx_x_x_x_xxxx_xx_x_.___xxxxxx_xxx____xxx_x_x(start, prefixLength, false);
			// end is derived from the already moved start, so the edited span covers just
			// oldLength characters.
			end = _xx_xx_x_x_x_xxxx_xx_x_.___xxxxxx_xxx____xxx_x_x(start, oldLength, false);
		}
		// Runs before any edit and receives mergeUndo from the caller.
		_x__x_xx_x___xx___x__xxx(_xxx__x___x__xxx____x___("", ""), mergeUndo);
		// The deletion runs only for a non-empty span and the insertion only for non-empty text. A
		// pure deletion or a pure insertion therefore makes a single call.
		bool done; if (start != end) _xx_xx_x_x_x_xxxx_xx_x_._xx__xxx__xx_xx_xxx__x_x(start, end, __x__xxxxx_xxxxxx_xxx___, out done, keepSelection);
		if (text.Length > 0) _xx_xx_x_x_x_xxxx_xx_x_._______xx__x___x___xx_x_(start, text, __x__xxxxx_xxxxxx_xxx___, out done, out changed, keepSelection);
		____xx_xx_______xx__xxx_(_xxx__x___x__xxx____x___("xVL#? \u000F\u0007\u0011\u0004%\u001BõàòùÈÆÈäÜª¬·", "ZüÆ\u0013\u0096?"));
	}
	/// <summary>
	/// Returns the index of the first differing character, or the shorter length when one string
	/// starts the other. Empty input gives 0.
	/// </summary>
	private static int __xxx__xx_x__x_x__xxx_x_(string first, string second)
	{
		int length = Math.Min(first.Length, second.Length);
		for (int i = 0; i < length; i++) { if (first[i] != second[i]) return i; }
		return length;
	}
	/// <summary>
	/// Counts matching characters from the end, stopping at the first mismatch or at the shorter
	/// length.
	/// </summary>
	private static int _x_x__x_____x__x__x_x_(string first, string second)
	{
		int length = Math.Min(first.Length, second.Length);
		for (int i = 0; i < length; i++) { if (first[first.Length - 1 - i] != second[second.Length - 1 - i]) return i; }
		return length;
	}
	/// <summary>
	/// Stores the bitmap as a new uniquely named file and inserts markup referring to it at the
	/// current position. It exits with no edit when the flag is off or the position's line takes
	/// direct input.
	/// </summary>
	public void _x_xx__x_xx_x__xx_x___xx(SKBitmap bitmap)
	{
		if (!_x_xxx_xxxxxxxx_x_xx_x._xx____xxx___x_x_xxx_xxx) return;
		Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ position = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
		if (!_xx_xx_x_x_x_xxxx_xx_x_.____xx___x_____x_x__x_xx || _xx_xx_x_x_x_xxxx_xx_x_.____x_xxxxxxx___x____x__(position.__xx__xxx___x__x_x_____)) return;
		// A fresh Guid in the file name keeps repeated inserts from overwriting earlier files. The
		// directory is derived from the position.
		Guid id = Guid.NewGuid(); string extension = _xx_x_xxx__xxx_xx__x_x_._x__xxxx__xxxx__x___xxxx,
			fileName = $"{_x_xxx_xxxxxxxx_x_xx_x._x__x_xxxxx__xxx}{_xxx__x___x__xxx____x___("è", "B.\u001C;T\u0018òHþ")}{id}{_xxx__x___x__xxx____x___("\u001D", "")}{extension}", filePath = Path.Combine(_xx_xx_x_x_x_xxxx_xx_x_.__x_x_xx_____xx_xx__x_(position), fileName);
		string markup; try
		{
			__x___xx_x_x_xxx__x_xxx.__x___xxxxx_x__x_xx____(bitmap, filePath, _xx_x_xxx__xxx_xx__x_x_.___xx__xx___xxx__x_xx_x_, _xx_x_xxx__xxx_xx__x_x_.__x_xx___xx_xx____x_xx);
		}
		catch (Exception ex) { _x____x_x_x_xxx_xxx_xx_._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xxx__x___x__xxx____x___("", "\u001F\u0097ßªw") + ex)); return; }
		// Even when no exception is thrown, a missing file is logged and nothing is inserted.
		if (!File.Exists(filePath)) { _x____x_x_x_xxx_xxx_xx_._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xxx__x___x__xxx____x___("©\u0097\u0094iiw:UG\u000FE\\2.r;\t\u0013\u0003\u0014\u000C£îäêöÈÊ\u0094Ë£º¤²þÈÌ\u0097\u0095gz0yqQ\u000CVB(;;v<\u0010K", "") + filePath)); return; }
		_x__xxx__x_xx_x___xx____(filePath);
		markup = $"{_xxx__x___x__xxx____x___("À³²Þ", "\u0080ò×\u0096\u0090$jLwué°³")}{fileName}{_xxx__x___x__xxx____x___("Þ", "\u009Aì£Ì\u008DÖ\nJ")}";
		// An extra leading string is added only when the check on the position's line passes.
		if (_xx_xx_x_x_x_xxxx_xx_x_._xx____xxx__x__x_x_x_xxx(position.__xx__xxx___x__x_x_____)) markup = $"{_xxx__x___x__xxx____x___("f", "ÉÆJ\u0091{<Î")}{markup}";
		______x_x__xxxx____xx__(markup, out _, out _, false);
	}
	/// <summary>
	/// Passes the saved file path on to the other object's method.
	/// </summary>
	void _x__xxx__x_xx_x___xx____(string path)
	{
		_x_xxx_xxxxxxxx_x_xx_x._x_xxxx__xx_xxx__x___xxx(path);
	}
	/// <summary>
	/// Converts incoming text and inserts the result. For input that is not direct, the output is
	/// parsed into blocks first.
	/// </summary>
	public void __x__xxxx_x_xxx_xx____xx(string text, bool option)
	{
		Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ position = __xxx__xxxxxx_xx__xxxx_._x__x__xxx_xx__x_x_____x;
		// Uses the same direct-input test as the other methods: the flag is off, or the position's
		// line passes the check.
		bool isDirect = !_xx_xx_x_x_x_xxxx_xx_x_.____xx___x_____x_x__x_xx || _xx_xx_x_x_x_xxxx_xx_x_.____x_xxxxxxx___x____x__(position.__xx__xxx___x__x_x_____);
		// Each regex match is rebuilt around its first capture group.
		text = _xx_x_xxxx_xxx__xx_x_x_x.Replace(text, match => { string value = match.Groups[1].Value; return $"{_xxx__x___x__xxx____x___("", "")}{value}{_xxx__x___x__xxx____x___("AT", "T)æþÒ½8")}"; });

		string converted = Ixlerio._xxx__xxxx__x_x_xx____.____x_x_____xx_xx_x___x._xxxx____xxxx_xxxx____x_(text, false, false, option);

		// These extra rewrites of the converted text apply only when the original text contains
		// this marker.
		if (text.Contains($"{_xxx__x___x__xxx____x___("", "T\u000Bò}")}{Ixlerio._xxx__x_x__x_xxxx_xxxx._xx__xxxxxx___x_x_x_xxx.__x______x__xx___xxxx_xx}"))
		{
			converted = converted.Replace(_xxx__x___x__xxx____x___("n`", "Ý9\u001C0G(ìÚ\u001B\u009EÑ"), _xxx__x___x__xxx____x___("\u0016", "Eæ*ÅºòV©L\rö«ºñ"));
			// Inside each regex match, one sequence is swapped for a field value. The last replace
			// below turns that value into another string.
			converted = _xxxxxx_x_xx__xx_____xxx.Replace(converted, match => { return match.Value.Replace(_xxx__x___x__xxx____x___("°Ë", "\u000Br\u001B\"\u0007\u0003%"), _xxxx_____x_xxx__x____xx); });
			converted = converted.Replace(_xxx__x___x__xxx____x___("ïæ", "Á`:\u0089¦ô\tØ\u001B"), _xxx__x___x__xxx____x___("C", "$üÔS|\u001CW\u0083×-±ó\u001CE"));
			converted = converted.Replace(_xxx__x___x__xxx____x___("xG\u00A0\u008D°µ", ""), _xxx__x___x__xxx____x___("cNW", "\u008AJ¦íÕ$eNÍF\"\u0016"));
			converted = converted.Replace(_xxxx_____x_xxx__x____xx, _xxx__x___x__xxx____x___("BE", "d¸AéÔ9\u00AD\u0095"));
		}

		// Each match's first group is URL-decoded and deserialized from JSON. Only its Expression
		// is kept, wrapped between two fixed strings.
		converted = _xxxxxxx_x_xxx__x_x_.Replace(converted, match => { Ixlerio._xxx__x_x__x_xxxx_xxxx._x_x____xxxx_xxx__x___xx item = JsonConvert.DeserializeObject<Ixlerio._xxx__x_x__x_xxxx_xxxx._x_x____xxxx_xxx__x___xx>(System.Net.WebUtility.UrlDecode(match.Groups[1].Value)); return $"{_xxx__x___x__xxx____x___("?\u0006", "6&iU7pÛºï\r}ú")}{item.Expression}{_xxx__x___x__xxx____x___("éð", "Füä¥\u0093µ\u009B0nc^ß#")}"; });

		// Direct input gets one post-processing step. Otherwise a second step runs only when its
		// setting is on, and it uses the position.
		if (isDirect) converted = _x__xxxx____x_x_xx__xxx_ (converted);
		else if (_xx_x_xxx__xxx_xx__x_x_.__x___x_x_x___xx__x__x__) converted = __xxxxx__x_x_____x___xxx(converted, position);
		List<Ixlerio._xxx__x_x__x_xxxx_xxxx.___valleren_x> blocks = null; string output;
		// On the direct path blocks stays null, so the output always goes to the string insertion
		// at the end.
		if (isDirect) output = __x___xx_x_x_xxx__x_xxx._x__xxx__xx_x_x___x_xxx(converted, true, false);
		else
		{
			output = converted; blocks = __x___xx_x_x_xxx__x_xxx.__x___xxxx_xx__xxxxxxx_x(output);
		}
		// When block parsing yields a list, the blocks are handed over and the string insertion is
		// skipped.
		if (blocks != null) { ___x___xxx___x___x__xxx_(blocks); return; }
		_x_xx__x_xx_x__xx_x___xx(output, false);
	}
	public void _xx_xx_x_xx_xx_x_x_x__x_(string text, bool option)
	{
		// Analyzes the text for math content and blank lines. The lines and the last output are
		// not used here.
		__x__x_x_x_x______x___x_(text, out bool hasMath, out bool hasBlankLines, out string[] lines, out _);
		// Math text without blank lines counts as one block and is never split into blocks.
		bool isBlock = hasMath && !hasBlankLines; List<Ixlerio._xxx__x_x__x_xxxx_xxxx.___valleren_x> blocks = null;
		// Splitting into blocks also needs the flag on and a check on the selection start to pass.
		// In every other case the text is inserted as given, with the caller's option.
		if (_x_xxx_xxxxxxxx_x_xx_x.____xxx__xx___x_x__xxx && !isBlock && _xx_xx_x_x_x_xxxx_xx_x_._x_x__x_x_x__xxxx__xxx_(_x_xxx_xxxxxxxx_x_xx_x.___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_)) blocks = __x___xx_x_x_xxx__x_xxx.__x___xxxx_xx__xxxxxxx_x(text);
		if (blocks != null) { ___x___xxx___x___x__xxx_(blocks); return; }
		_x_xx__x_xx_x__xx_x___xx(text, option);
	}
}
