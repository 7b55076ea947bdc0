/*
 * Part of the sheet class that handles typed triggers, range edits and pastes. One method works
 * out what to insert when a trigger string is typed, based on the current line's text up to the
 * caret; inside a detected block it does this by running a nested organizer over a copy of that
 * block. Range replacement trims the common prefix and suffix before deleting and inserting.
 * Pasted bitmaps are saved to a uniquely named file and referenced by an inserted string. Pasted
 * text is converted and sent either to block insertion or to plain insertion.
 */
using WelreLio.__.____x_throw_ExceptionX______x__;
using WelreLio._.__x_x_x__x.____x;
using WelreLio.__x_x_x__x.__.__.KaizenData.___.__x___x_x_x___xx__x_x;
using WelreLio.__x_x_x__x.__.__.KaizenData.___._.Interfaces;

namespace Ixlerio._x____x_x_xx_xxxx__xxxx
{

	public partial class __xxx_x_x___x__x__x___x_ : IIxlerioSheet, System.IDisposable
	{

		#region Methods

		/// <summary>
		/// Returns the text to insert for a typed trigger, or null when no rule matches. Only the
		/// block path sets the out flags to true. The early exits return the raw line prefix
		/// instead.
		/// </summary>
		internal string __xx_x_xx___x_xx__xxx__(string trigger, Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ selection, out bool isCustom, out bool isCustomMarkdown)
		{
			// The prefix is the selection-start line cut to the caret column. For example, column
			// 4 on a line of "abcdefg" gives "abcd".
			string formatted, linePrefix = __x_xxxxx_x_xxx_xxxxxxxx._____x_x___x_xx_xxxxxx__(selection._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_).Substring(0, selection._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__);
			isCustom = false;
			isCustomMarkdown = false;
			string result = null;
			// When the first flag is off, or the line check is true, no rule applies and the bare
			// prefix goes back to the caller.
			if (!__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx || __x_xxxxx_x_xxx_xxxxxxxx.__x________x__xx__xxx___(selection._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_))
			{
				return linePrefix;
			}
			if (__x_xxxxx_x_xxx_xxxxxxxx.___xx_xx_x_xx_xxx_xx___(selection._xx_x_xx___x_xxxxxx__xxx, selection._xx_xxxxx_x_xx__x__xxxx_))
			{
				int blockStart;
				string blockMarker, blockText = __x_xxxxx_x_xxx_xxxxxxxx._x___x____xx_xx__xx_x_(selection._xx_x_xx___x_xxxxxx__xxx, true, out blockStart, out blockMarker);
				// Offsets are relative to the block text. For example, blockStart 10 with start
				// column 14 and end column 18 gives offsets 4 and 8.
				int startOffset = selection._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ - blockStart, endOffset = selection._xx_xxxxx_x_xx__x__xxxx_._x_x__x__xx__xxxxx__xx__ - blockStart;
				// The end marker goes in first so that startOffset, which is never past endOffset,
				// still points at the same character. The block marker is then stripped from the
				// marked copy.
				string markedText = blockText.Insert(endOffset, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_.____x_x_xx___xx_______xx).Insert(startOffset, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_._____x__x__xx___x__xxxxx).Replace(blockMarker, "");
				formatted = null;
				// The nested organizer works on the marked copy with the same flag as this sheet,
				// so the live document is never touched here. The closure captures formatted so
				// the result can be read after the call.
				_xx__xxx___x__x______._x_xxxxx__x____x_x_xxxxx(markedText, true, organizer => {
					organizer.______x__xx_xxx___x_xxx = __x_x__xx____xxx__x_x_x_.______x__xx_xxx___x_xxx;
					string replacement;
					bool innerCustom, changed;
					replacement = organizer.____xx__x__xxx__x___(trigger, organizer.__x__xxx__x_____x_xx_x, out innerCustom, out changed);
					if (replacement != null)
					{
						// The replacement overwrites the nested line from column 0 to its
						// selection start. The text is then read back from the start of the
						// organizer's range up to that caret.
						organizer._xx_xx_x_x___xxx__xxxx(replacement, new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_, 0), organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, out changed, false);
						Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx rangeStart, rangeEnd;
						organizer._x_x__x_xxx___x____xxxx._xx_____xxx__xx_x_xxxx(organizer._x_x__x_xxx___x____xxxx._xxx__x__xxx_x__xx___xx, true, out rangeStart, out rangeEnd); formatted = organizer._x_x__x_xxx___x____xxxx.____xxx___x____x______xx(rangeStart, organizer.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, false);
					}
				});
				if (formatted != null)
				{
					formatted = formatted.Replace(_xx_xx_xx__x______xx_("Ù", "f¨áâ>v:\u0081\u00ADâ\u009Eã"), Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__);
					// The line prefix is cut at blockStart and the formatted text is put in its
					// place. If the nested run produced nothing, result stays null.
					result = linePrefix.Remove(blockStart);
					result = result.Insert(blockStart, formatted);
					isCustom = true;
					isCustomMarkdown = true;
				}
				return result;
			}
			else if (__x_x__xx____xxx__x_x_x_.______x__xx_xxx___x_xxx)
			{
				if (trigger == _xx_xx_xx__x______xx_("æ", ""))
				{
					// The cases are literal prefixes made of a backslash-escaped marker and a
					// space; the heading cases have one to six escaped '#'. Any other prefix
					// leaves result null.
					switch (linePrefix)
					{
						case "\\* ":
							result = _xx_xx_xx__x______xx_("»¸", "âQ[\u0002Ç({Ð\u009A");
							break;
						case "\\- ":
							result = _xx_xx_xx__x______xx_("ý÷", "");
							break;
						case "\\+ ":
							result = _xx_xx_xx__x______xx_("ëç", "");
							break;
						case "\\> ":
							result = _xx_xx_xx__x______xx_("æÿ", "");
							break;
						case "\\# ":
							result = _xx_xx_xx__x______xx_("éñ", "\u000C;²Ð¯");
							break;
						case "\\#\\# ":
							result = _xx_xx_xx__x______xx_("\u000E\u0017\u001B", "\u008CÜÆüTpþêêy");
							break;
						case "\\#\\#\\# ":
							result = _xx_xx_xx__x______xx_("ïðùÁ", "4GÈ\u0088AÜ¼²¸K.\u007F$\u0012");
							break;
						case "\\#\\#\\#\\# ":
							result = _xx_xx_xx__x______xx_("Û#$-5", "IF\u0004eó");
							break;
						case "\\#\\#\\#\\#\\# ":
							result = _xx_xx_xx__x______xx_("OPY¢«¯", "");
							break;
						case "\\#\\#\\#\\#\\#\\# ":
							result = _xx_xx_xx__x______xx_("", "Äå¿\u00AD\u009BXø");
							break;
					}
					// This check runs after the switch, so a match here can overwrite a result the
					// switch already set.
					if (linePrefix.EndsWith(_xx_xx_xx__x______xx_("\u0018er", "")))
					{
						// The last three characters of the prefix are replaced before it is parsed
						// as a numbered item.
						linePrefix = linePrefix.Remove(linePrefix.Length - 3) + _xx_xx_xx__x______xx_("<9", "ðÍÚxO");
						__x__x_xxx_xxx_x_xxxxxxx listInfo;
						____xxxxx_xxx_x__xx_xx_x listKind = __x_xxxxx_x_xxx_xxxxxxxx.__xx_x__xxxx__x__x__xx_(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx, __x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out listInfo, false);
						int first;
						string indent;
						int number, third;
						// The number-based result is produced only when the parse succeeds and the
						// current list kind is not BulletOrdered.
						if (Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(linePrefix, out first, out number, out third, out indent) && listKind != ____xxxxx_xxx_x__xx_xx_x.BulletOrdered)
						{
							result = $"{indent}{number}" + _xx_xx_xx__x______xx_("+,", "");
						}
					}
				}
				else if (trigger == _xx_xx_xx__x______xx_("\t\u0001", "×ãô¤g"))
				{
					// Each trigger branch below compares the prefix against a fixed set of strings
					// and leaves result null when none is equal.
					if (linePrefix == _xx_xx_xx__x______xx_("", "") || linePrefix == _xx_xx_xx__x______xx_("Åû\u0087òè", "V0¼VÚøhÏµ\u009A\u0012¯") || linePrefix == _xx_xx_xx__x______xx_("±ÄÄ\u0086ñé", "Àl«¸\tZÉ¿") || linePrefix == _xx_xx_xx__x______xx_("Ò¿¼ÿñíå", "»\\H.ÜÛ|ÕÏ(§F") || linePrefix == _xx_xx_xx__x______xx_("¨\u00A0_W", "") || linePrefix == _xx_xx_xx__x______xx_("", "Ú\u0080Ê\u0016Ò8ë"))
					{
						result = _xx_xx_xx__x______xx_("ÎÊ", "");
					}
					else if (linePrefix == _xx_xx_xx__x______xx_("", "þ±èþY\u000Fxª¶Ò") || linePrefix == _xx_xx_xx__x______xx_("\u0086º\u0090³«", "¥º\u0002x\u0080") || linePrefix == _xx_xx_xx__x______xx_("Ð«¥~QI", "öÂîHÈ\u0092öØ"))
					{
						result = _xx_xx_xx__x______xx_("åõ", "Ûæ{\u0090á\u001CD(\u0006ü£·«");
					}
				}
				else if (trigger == _xx_xx_xx__x______xx_("\u0012x", "\u0017\u0089àÌ»õñðÜç×"))
				{
					if (linePrefix == _xx_xx_xx__x______xx_("¨Ö.'", "É[>\u0091M\n41%Î") || linePrefix == _xx_xx_xx__x______xx_("(P>7", "º\u0011ìL¯T6ÇÈ") || linePrefix == _xx_xx_xx__x______xx_("\u0090é\u0097ÿ", "öDL6g\u0095æZJ&") || linePrefix == _xx_xx_xx__x______xx_("J0x\u0006\u001F", "\u0082 Ä®©Ïü") || linePrefix == _xx_xx_xx__x______xx_("Õ\\*R8", "") || linePrefix == _xx_xx_xx__x______xx_("\u0088öÏµÝ", "Ì\u008F\u000FiO6Fs") || linePrefix == _xx_xx_xx__x______xx_("Ë³ù\u0081ï\u0097", ">eÎ%TËv/.\n"))
					{
						result = _xx_xx_xx__x______xx_("od}]", "àn\u0001ñ²5©Ðè");
					}
				}
				else if (trigger == _xx_xx_xx__x______xx_("\u008Có", "óHÇÌC)µB\u0017Mö\u0091"))
				{
					string suffix = _xx_xx_xx__x______xx_("Ñ°Ç\u0086", "");
					// The length test comes first so that Substring never gets a negative start
					// index when the prefix is shorter than the suffix.
					if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix)
					{
						result = _xx_xx_xx__x______xx_("\u008B\u0092", "") + Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_.__x______xxxx____xxxx___ + _xx_xx_xx__x______xx_("ðÿ", "");
					}
				}
			}
			else if (trigger == _xx_xx_xx__x______xx_("Ï", ""))
			{
				if (linePrefix == _xx_xx_xx__x______xx_("U¦Ö´Æ", "ÀáÖ\u0006\u0090\u000CR") || linePrefix == _xx_xx_xx__x______xx_("|\u000Eh", "F¦·\u0082DÉ\u009B\u008EA4\u000BP'\u000C") || linePrefix == _xx_xx_xx__x______xx_("f\u0016t\u0006", "") || linePrefix == _xx_xx_xx__x______xx_("wD0/", "ëâR<@e\u0083") || linePrefix == _xx_xx_xx__x______xx_("+*", "³økXçl") || linePrefix == _xx_xx_xx__x______xx_("S!Ü", "\u009DT,U°Uê\u0016"))
				{
					result = _xx_xx_xx__x______xx_("\u0083\u0095", "§À\"$QÈn");
				}
				else if (linePrefix == _xx_xx_xx__x______xx_("\u0010a\u00137\u000B", "y\u0010:v\u0017øl`¼9") || linePrefix == _xx_xx_xx__x______xx_("\u008D¥¹", "´0¤M<½\u0098\tæ\"") || linePrefix == _xx_xx_xx__x______xx_("\u0010lF\u0018", "Ä*ùGér\u009F~l«"))
				{
					result = _xx_xx_xx__x______xx_("ËÇ", "");
				}
			}
			return result;
		}

		/// <summary>
		/// Public entry point. It forwards to the private overload with mergeUndo set to false.
		/// </summary>
		public void ___x__x_x_xx___xx___x(string newText, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx start, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx end, out bool textChanged, bool silent = false) => ___x__x_x_xx___xx___x(newText, start, end, out textChanged, silent, false);
		/// <summary>
		/// Replaces the text between start and end with newText, touching only the part that
		/// differs. textChanged stays false when nothing differs, and otherwise reports what the
		/// insert step gave back.
		/// </summary>
		private void ___x__x_x_xx___xx___x(string newText, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx start, Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx end, out bool textChanged, bool silent, bool mergeUndo)
		{
			textChanged = false;
			string oldText = __x_xxxxx_x_xxx_xxxxxxxx.____xxx___x____x______xx(start, end, false);
			if (oldText == newText)
			{
				return;
			}
			// The suffix is measured on what is left after the common prefix, so the prefix and
			// suffix never overlap. For example, old "aa" and new "aaa" give prefix 2 and suffix
			// 0.
			int prefixLength = _x__xxxx_x_xxx___x___x_x(oldText, newText), suffixLength = _xxxx__xx_x_x_x___x_x__x(oldText.Substring(prefixLength), newText.Substring(prefixLength));
			if (prefixLength > 0 || suffixLength > 0)
			{
				// Example: old "abcXdef" and new "abcYYdef" give prefix 3 and suffix 3. That makes
				// insertLength 8-6=2 and removeLength 7+2-8=1, so "X" is replaced by "YY".
				int insertLength = System.Math.Max(0, newText.Length - (prefixLength + suffixLength)), removeLength = System.Math.Max(0, oldText.Length + insertLength - newText.Length);
				newText = newText.Substring(prefixLength, insertLength);
				start = __x_xxxxx_x_xxx_xxxxxxxx._x__xxxxxx_x___x____xxx_(start, prefixLength, false);
				// The end is measured from the start that was already shifted, so it covers
				// exactly removeLength characters after the common prefix.
				end = __x_xxxxx_x_xxx_xxxxxxxx._x__xxxxxx_x___x____xxx_(start, removeLength, false);
			}
			__x_____x_xx_x_x_____x_(_xx_xx_xx__x______xx_("", "°{ÉètQJ"), mergeUndo);
			bool changed;
			// Removal happens before insertion at the same start, so the new text lands where the
			// removed text was. A pure insertion skips the removal, and a pure deletion skips the
			// insertion.
			if (start != end)
			{
				__x_xxxxx_x_xxx_xxxxxxxx._xxxx__xxx__xx_xx__xx_x(start, end, ___x_x____xx__xxxxxxxxx_, out changed, silent);
			}
			if (newText.Length > 0)
			{
				__x_xxxxx_x_xxx_xxxxxxxx.___x______x__xx___x__x_x(start, newText, ___x_x____xx__xxxxxxxxx_, out changed, out textChanged, silent);
			}
			__xx_xxxxx___x_xx___(_xx_xx_xx__x______xx_("", ""));
		}
		/// <summary>
		/// Counts the characters shared at the start of both strings. If one string is a prefix of
		/// the other, this is the shorter length; an empty string gives 0.
		/// </summary>
		private static int _x__xxxx_x_xxx___x___x_x(string first, string second)
		{
			int length = System.Math.Min(first.Length, second.Length);
			for (int i = 0; i < length; i++)
			{
				if (first[i] != second[i])
				{
					return i;
				}
			}
			return length;
		}
		/// <summary>
		/// Counts the characters shared at the end of both strings by walking back from each last
		/// index. It gives the shorter length when one string ends the other.
		/// </summary>
		private static int _xxxx__xx_x_x_x___x_x__x(string first, string second)
		{
			int length = System.Math.Min(first.Length, second.Length);
			for (int i = 0; i < length; i++)
			{
				if (first[first.Length - 1 - i] != second[second.Length - 1 - i])
				{
					return i;
				}
			}
			return length;
		}

		/// <summary>
		/// Saves a pasted bitmap next to the document and inserts a reference to it at the range
		/// start. Nothing happens when the first flag is off or the start line fails the same
		/// checks used for trigger handling.
		/// </summary>
		public void ___xxxxx_x__x__xxxxx__(SkiaSharp.SKBitmap bitmap)
		{
			if (!__x_x__xx____xxx__x_x_x_._____xx_x__x____xx__xx_x)
			{
				return;
			}
			Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx start = _x__xx_x___x______xxx_.RangeStart;
			if (!__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx || __x_xxxxx_x_xxx_xxxxxxxx.__x________x__xx__xxx___(start.___x____x__x__x_x_xx__x_))
			{
				return;
			}
			// A new GUID in the file name means repeated pastes never reuse a name or overwrite an
			// earlier image.
			System.Guid id = System.Guid.NewGuid();
			string extension = _x_x_xx_xxx_x___xx_._xxxxx__xxx_xx_xx_x____, fileName = __x_x__xx____xxx__x_x_x_.__xxx_xx__x___x_xxx__xx_ + _xx_xx_xx__x______xx_(";", "_lÏx\\\u007F!\u009FáWEû¯¶") + $"{id}" + _xx_xx_xx__x______xx_("f", "]\r7¦\n;") + extension;
			string filePath = System.IO.Path.Combine(__x_xxxxx_x_xxx_xxxxxxxx._xx_xxx_xx_____xx_xxx___(start), fileName);
			try
			{
				_xx__xxx___x__x______.__xx_x_xx__xx_xx_____x(bitmap, filePath, _x_x_xx_xxx_x___xx_.____x__x_xx_x_xxxx_xx___, _x_x_xx_xxx_x___xx_.___xx__xxx_x_x_);
			}
			catch (System.Exception ex)
			{
				_xx_x___x_x__xx___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_xx_xx__x______xx_("", ".[\u0090¬|\u0005\u00AD") + $"{ex}"));
				return;
			}
			if (!System.IO.File.Exists(filePath))
			{
				_xx_x___x_x__xx___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xx_xx_xx__x______xx_("oQ^R (s.\u000EH\u001C\u0017\u000Bá«ððÔÊÏÅ\u009C§¿£±±\u0081Í\u0084\u009Ap~t82\u0006I[^1i>8*E\t\u000B\u0013òü¯÷é\u0084", "") + filePath));
				return;
			}
			// The saved path is passed on before the reference is inserted.
			__x_xxx_xxx_x____xxxxx__(filePath);
			string markdown = _xx_xx_xx__x______xx_("\"QL0", "g\u009FÕ&×P2p£¾°7Óx\u0096") + fileName + _xx_xx_xx__x______xx_("Î", "µº\u008Eè\u0086\n¡@");
			// When the check on the start line is true, an extra leading string is added before
			// the reference.
			if (__x_xxxxx_x_xxx_xxxxxxxx._xx___x_x__x_x_xxx_x_xxx(start.___x____x__x__x_x_xx__x_))
			{
				markdown = _xx_xx_xx__x______xx_("6", "h\"¥\u000C\u001F|") + markdown;
			}
			bool handled, changed;
			__x________xxxxx_x_xxxxx(markdown, out handled, out changed, false);
		}
		private void __x_xxx_xxx_x____xxxxx__(string filePath) => __x_x__xx____xxx__x_x_x_._xx__xx__x___x__x_x__x_(filePath);

		/// <summary>
		/// Converts pasted text and inserts it, either as parsed blocks or as plain text. plainOnly
		/// uses the same line checks as trigger handling and picks which path runs.
		/// </summary>
		public void ___x__x_x__x__x____xxx__(string text, bool option)
		{
			Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx start = _x__xx_x___x______xxx_.RangeStart;
			bool plainOnly = !__x_xxxxx_x_xxx_xxxxxxxx.__x___xxx__x______xx_xx || __x_xxxxx_x_xxx_xxxxxxxx.__x________x__xx__xxx___(start.___x____x__x__x_x_xx__x_);
			// Each match of the first pattern is rewritten around its first capture group before
			// the main conversion runs.
			text = ______xx_x___x__xxx_.Replace(text, (match) =>
			{
				string content = match.Groups[1].Value;
				return _xx_xx_xx__x______xx_("\0*'6x,\u0014\u000EIY", "C0\u0099/Y,]") + content + _xx_xx_xx__x______xx_("îí", "");
			});
			string converted = Ixlerio._x_x__xx_xxxx___xxx_x_x._xxxx__x_____xxx___x__x.__x_x__xx_____x_____xxxx(text, false, false, option);
			if (text.Contains(_xx_xx_xx__x______xx_("", "") + Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x__xx_x__xx_xx__x_._xxx_x__xxx__xx__x_x_x_))
			{
				converted = converted.Replace(_xx_xx_xx__x______xx_("\u008E\u0080", "2Q\u0085zô"), _xx_xx_xx__x______xx_("Ë", ""));
				// The placeholder is put in only inside pattern matches. It is turned into its
				// final form at the end, after the two global replacements, so those replacements
				// run on text where those spots still hold the placeholder.
				converted = _x_x_x___x__xx__x_x.Replace(converted, (match) =>
				{
					return match.Value.Replace(_xx_xx_xx__x______xx_("JM", ""), _x_xxxxx__xx_x_x_x_x__);
				});
				converted = converted.Replace(_xx_xx_xx__x______xx_("¼·", ""), _xx_xx_xx__x______xx_("\u0081", "\u009D9>v\u000F¯3lÔ"));
				converted = converted.Replace(_xx_xx_xx__x______xx_("¦\u008D\u009AËöï", "ÉÅE×û9:R^9rÄ"), _xx_xx_xx__x______xx_("\u0019$\u0001", "&~\u0088å_4\u001E^ÓW½¿]óÙí@øÒ"));
				converted = converted.Replace(_x_xxxxx__xx_x_x_x_x__, _xx_xx_xx__x______xx_("îá", "+MV\u0016"));
			}
			converted = _xxx__xx__x__x___xxxxx_x.Replace(converted, (match) =>
			{
				// Each match's first group is URL-decoded and then read as JSON into the math
				// object. Only its Expression is kept, wrapped between two strings.
				Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx___x_xxxx_xx_x__x_ mathData = Newtonsoft.Json.JsonConvert.DeserializeObject<Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx___x_xxxx_xx_x__x_>(System.Net.WebUtility.UrlDecode(match.Groups[1].Value));
				return _xx_xx_xx__x______xx_("ÀÏ", "JÂÌ\u000B\u0081\u008C\u00A0ÃÔ÷z¾\r") + mathData.Expression + _xx_xx_xx__x______xx_("Ø ", "ëJ\u0016°ê");
			});
			if (plainOnly)
			{
				converted = _x_xxx__x____xx_xx_xxxxx(converted);
			}
			else if (_x_x_xx_xxx_x___xx_._x___xx_x_x_x_x_____x_)
			{
				converted = __xx______xx__x_x_xx_xx(converted, start);
			}
			System.Collections.Generic.List<Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx> blocks = null;
			string markdown;
			// On the plain path blocks stays null, so the code always falls through to plain
			// insertion. On the other path, block insertion is used only when parsing returns a
			// list.
			if (plainOnly)
			{
				markdown = _xx__xxx___x__x______.__x___x_x_x__xxx_xx_x_x(converted, true, false);
			}
			else
			{
				markdown = converted;
				blocks = _xx__xxx___x__x______.___x__x___xx___x_xx___xx(markdown);
			}
			if (blocks != null)
			{
				___x_x__x______x_____xxx(blocks);
				return;
			}
			___xxxxx_x__x__xxxxx__(markdown, false);
		}
		/// <summary>
		/// Inserts pasted text as parsed blocks only when the flag is set, the text is not made
		/// entirely of list lines, and the check on the selection-start line passes. In every other
		/// case it does a plain insertion with the given option.
		/// </summary>
		public void _xx_x____x____x_x____x(string text, bool option)
		{
			_xx_xx__x__xx___xxxxxx__(text, out bool hasListLines, out bool hasOtherLines, out _, out _);
			bool onlyListLines = hasListLines && !hasOtherLines;
			System.Collections.Generic.List<Ixlerio.__xxxx__xx__x_xxxxxx___._xxxx__x_xxxxxxxx_x_xxxx> blocks = null;
			if (__x_x__xx____xxx__x_x_x_.______x__xx_xxx___x_xxx && !onlyListLines && __x_xxxxx_x_xxx_xxxxxxxx._x____x_xx__xx__xx__x__x(__x_x__xx____xxx__x_x_x_.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx))
			{
				blocks = _xx__xxx___x__x______.___x__x___xx___x_xx___xx(text);
			}
			if (blocks != null)
			{
				___x_x__x______x_____xxx(blocks);
				return;
			}
			___xxxxx_x__x__xxxxx__(text, option);
		}
		/// <summary>
		/// Sorts lines into list lines and other lines and records the highest list level seen;
		/// both flags can end up true. Splitting only on '\n' means any '\r' stays at the end of
		/// each line, and empty text still gives one empty line.
		/// </summary>
		private void _xx_xx__x__xx___xxxxxx__(string text, out bool hasListLines, out bool hasOtherLines, out string[] lines, out int maxLevel)
		{
			hasListLines = false;
			hasOtherLines = false;
			lines = text.Split('\n');
			maxLevel = 0;
			foreach (string line in lines)
			{
				if (Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(line, out int level))
				{
					hasListLines = true;
					maxLevel = System.Math.Max(maxLevel, level);
					continue;
				}
				else
				{
					hasOtherLines = true;
					continue;
				}
			}
		}

		#endregion

	}

}
