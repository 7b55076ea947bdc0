/*
 * Keeps a document as a list of line strings with a parallel list of per-line layout records, and
 * per-section counters keyed by a Guid. Line replacement, insertion and removal adjust those
 * counters first, then rerun the layout pass, which walks from the changed line to the end of its
 * section and recomputes each line's kind and two indent values. Read helpers give a line's raw
 * text, content, length and end column, text search within positions, and indent queries over the
 * layout records. Export renders all lines to a body, wraps it with a head built from settings
 * plus collected font declarations, applies text replacements and writes the result to a file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Text.RegularExpressions;
using System.Linq;

using WelreLio.__x_________x__x___x____x;
using WelreLio.SystemUtils;

using Ixlerio;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._x_xxx_x___xxx_x__x_______x;

using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio;
using static WelreLio._x_xxx_x___xxx_________x;
using static WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using static WelreLio.__x_________x__x___x____x._______xxx_xx_x___xx_x;
using static WelreLio.__x_________x__x___x____x.__x___xx___xx_x_x____x;
using static WelreLio.SystemUtils.__x__xx_x_x__x__x_x___x;
using static WelreLio.SystemUtils.__xx_xxx_x_______x_x;
using static WelreLio.SystemUtils.____x__xx__x___x_x;
using static Ixlerio.___xx_____xxx_x______x;
using static Ixlerio.KzHelpers;
using static Ixlerio.LanguageLib;
using static Ixlerio.____xxxx_x_x___x__x__;
using static Ixlerio.___x_x_xxxxxx_x_____x._xxxxx_xxx_xxx__xxx_;
using static Ixlerio._xx___xxx_xx__x_x_x;
using static Ixlerio.___xxxx__x___xxxx____xxx;
using static Ixlerio._x__x_x___x___x_xx_x.SassUtils;
using static Ixlerio._xxx_x_x_xxx_x___xxx_;
using SkiaSharp;
using WelreLio.SkiaCommon;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
	public partial class ___x_xx_xxx_x_x_x___x_x_
	{
		/// <summary>
		/// Collects distinct font references from style declarations in the HTML and returns them
		/// as one joined string, or an empty string when none are found. Every capture group of
		/// every regex match is split on ';' into declarations and each declaration on ':' into
		/// name and value. A declaration with more than one ':' gives more than two parts and is
		/// skipped. Only names equal to one fixed name after trimming are used.
		/// </summary>
		public string __xx_xxxxxxx__xxx__x__x(string html)
		{
			// A HashSet, so a font that appears in several declarations is emitted only once.
			var fonts = new HashSet<string>();
			foreach (Match match in _____x__xx_xxx____xx_x.Matches(html))
			{
				if(match.Groups.Count >= 1)
				{
					for (int groupIndex = 1;groupIndex < match.Groups.Count; groupIndex++)
					{
						foreach(string declaration in match.Groups[groupIndex].Value.Split(';'))
						{
							string[] pair = declaration.Split(':');
							if(pair.Length == 2 && pair[0].Trim() == _x_____x__xxx__xxxx_x_("|NF[\u001B[%&;5\u0019", "±áI=~÷b"))
							{
								// The trimmed value has one substring replaced, and a suffix that
								// includes the current value of _xxx_xxx___xx__x_xx_x__x is
								// appended. Two declarations with the same value therefore give
								// the same entry and collapse in the set.
								string font = pair[1].Trim().Replace(_x_____x__xxx__xxxx_x_("\u0019", "\u00181{t\\î\u009A¢Y"), _x_____x__xxx__xxxx_x_("\u0086", "\u0088;!ÈÊ")) + _x_____x__xxx__xxxx_x_("¯", "") + _xxxx_x__x_x___xx__x___._xxx_xxx___xx__x_xx_x__x.ToString() + _x_____x__xxx__xxxx_x_("", "");
								fonts.Add(font);
							}
						}
					}
				}
			}
			// The fixed prefix is added only when at least one font was found, so a body with no
			// matching declarations adds nothing to the head.
			if(fonts.Count > 0)
			{
				return _x_____x__xxx__xxxx_x_("±", "\u0010£á8þ9\u00121äx\r") + string.Join(_x_____x__xxx__xxxx_x_("ï", "(L_¿\u0001¦|,x"),fonts);
			}
			return "";
		}

		/// <summary>
		/// Builds the document head around the title. The settings call returns the header through
		/// its return value and the styles through its out parameter, replacing the empty initial
		/// value. The font string taken from the already rendered body is then appended to those
		/// styles, which is why the body has to exist before the head is built.
		/// </summary>
		private string _xxxxxx___x_xxx_xx_x__(string title,__xx_xx__xxxx__x__xxxxx_ settings,string body)
		{
			string styles = "";
			string header = settings._x__xx___x__xx_x_x_xx__x(_x_____x__xxx__xxxx_x_("¬º¸\u009A", "\u0018!PE\u001D"),out styles);

			string fontLinks = __xx_xxxxxxx__xxx__x__x(body);

			styles +=fontLinks;

			return _x_____x__xxx__xxxx_x_(")!\u000EQ%&*kQiJQD\u000Bïùøþ\u009C", "") + title + _x_____x__xxx__xxxx_x_("\"\nXZN--q[WDKN\u0015ééåµîÆÆ\u008C\u009FÌ²´¸¾\u0091\u0081\u0095\u0092\u008A!-|iGO\r\u0010", "Ó\u0017èJ\u000BÓïy\u009Ak") + styles + _x_____x__xxx__xxxx_x_("", "") + header + _x_____x__xxx__xxxx_x_("\u0083\u009F¼\u0083\u0096\u009EËË¿¡±åïãÌØ\u0096clp%/#\u000CUQ!5mWk", "¦V\"o\u0080\u0011ã},!,");
		}

		/// <summary>
		/// Returns the fixed closing text that follows the body in the exported document.
		/// </summary>
		private string ____x_____xxxxxx_x___x()
		{
			return _x_____x__xxx__xxxx_x_("", "");
		}

		/// <summary>
		/// Exports every line as one HTML file and returns whether the write succeeded. The whole
		/// range 0 to line count - 1 is rendered first. The head is built from that body, and the
		/// closing text is appended. Replacements are then applied to the complete text in
		/// dictionary enumeration order, so a later key can match text inserted by an earlier
		/// value.
		/// </summary>
		public bool _x__xxx____x_x_x_x_____(string path,string title, __xx_xx__xxxx__x__xxxxx_ settings, Dictionary<string,string> options, Dictionary<string,string> replacements)
		{
			string body = _xx____xxxxxxx_x_x_xx_x_(0, __x__xx_x_____xx_x_x_x__ - 1, false, false, null, options, false, null, null, null, null);

			string html = _xxxxxx___x_xxx_xx_x__(title, settings, body) + body + ____x_____xxxxxx_x___x();
			// The replacements run before the try block, so an exception thrown while replacing is
			// not caught here and does not produce the false result.
			foreach (string key in replacements.Keys)
			{
				html = html.Replace(key,replacements[key]);
			}

			// Only a failure while writing the file is caught: it is logged with code 1445 and
			// turns into a false return instead of an exception.
			try
			{
				System.IO.File.WriteAllText(path, html);
			}
			catch (Exception ex)
			{
				__xx___x_x_xxxxx_xx__x_.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_x_____x__xxx__xxxx_x_("", "óâ\u008F6rO*·?") + path + _x_____x__xxx__xxxx_x_("µ±\u0083ÏÉÛÚ¶¹½´\u008CÓÐ", "") + $"{ex}"), 1445);

				return false;
			}

			// A successful write is logged with code 1448, together with the path.
			__xx___x_x_xxxxx_xx__x_.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_x_____x__xxx__xxxx_x_("\u0090«§½»Æ¥\u00A0¶O*ew?", "") + path), 1448);

			return true;
		}

		/// <summary>
		/// Returns the stored text of a line unchanged, or null when the index is negative or not
		/// below the line count.
		/// </summary>
		public string _xx__xx________x______(int lineIndex)
		{
			if(lineIndex >= __x__xx_x_____xx_x_x_x__ || lineIndex < 0)
			{
				return null;
			}
			return ___x___x_xx_x_xx__x___xx[lineIndex];
		}

		/// <summary>
		/// Returns a line's content, or null when the index is out of range. A line that closes its
		/// group is passed through _x_xxx_x_x___x_x_x_xxx_; any other line is returned as stored.
		/// </summary>
		public string _x_x_x_x__x__x__x_xxx___(int lineIndex)
		{
			if(lineIndex >= __x__xx_x_____xx_x_x_x__ || lineIndex < 0)
			{
				return null;
			}
			if(_xx_xx_xx_x__xx__xx_x_x_(lineIndex))
			{
				return _x_xxx_x_x___x_x_x_xxx_(___x___x_xx_x_xx__x___xx[lineIndex]);
			}
			return ___x___x_xx_x_xx__x___xx[lineIndex];
		}

		/// <summary>
		/// Returns the stored length of a line, or -1 when the index is out of range.
		/// </summary>
		public int _xxxx_x_xxxxx_x__x_x_x_(int lineIndex)
		{
			if(lineIndex >= __x__xx_x_____xx_x_x_x__ || lineIndex < 0)
			{
				return -1;
			}
			return ___x___x_xx_x_xx__x___xx[lineIndex].Length;
		}

		public int _x_xxxxxx_xxx___xx__x__(int lineIndex)
		{
			if(lineIndex >= __x__xx_x_____xx_x_x_x__ || lineIndex < 0)
			{
				return -1;
			}

			int markerIndex = -1;
			if(_xx_xx_xx_x__xx__xx_x_x_(lineIndex))
			{
				markerIndex = ___x___x_xx_x_xx__x___xx[lineIndex].IndexOf('\uF406');
			}
			if(markerIndex > -1)
			{
				return markerIndex;
			}
				
			return ___x___x_xx_x_xx__x___xx[lineIndex].Length;
		}

		private bool _xx_xx_xx_x__xx__xx_x_x_(int lineIndex)
		{
			return lineIndex == __x__xx_x_____xx_x_x_x__ - 1|| ___x___x_xx_x_xx__x___xx[lineIndex + 1].StartsWith("\uF405");
		}

		public __x_____xx____x_x____x_ __x___________x_x_x____(int lineIndex)
		{
			return new __x_____xx____x_x____x_(lineIndex, 0);
		}

		public __x_____xx____x_x____x_ __xxx_x__x______xx___(int lineIndex)
		{
			return new __x_____xx____x_x____x_(lineIndex,_x_xxxxxx_xxx___xx__x__(lineIndex));
		}

		private void _x____x_x_x____x_xxx__(int lineIndex,string newText)
		{
			// The section is resolved before the text changes, so both subtraction and addition
			// apply to the same section entry.
			Guid sectionId = _xx_x__xx_____x_x_x_____(lineIndex);

			if(!___x___x_xx_x_xx__x___xx[lineIndex].StartsWith("\uF405"))
			{
				string oldContent = _x_xxx_x_x___x_x_x_xxx_(___x___x_xx_x_xx__x___xx[lineIndex]);
				____x_x_xx_xxxxxx_xx__[sectionId].____x__x_xx_x______x_x_ -= WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x__x_____x_xx_xx_x_x_x_(oldContent);
				____x_x_xx_xxxxxx_xx__[sectionId]._xx_xxx_x__xxx__xxx_x_ -= oldContent.Length + 1;
			}

			___x___x_xx_x_xx__x___xx[lineIndex] = newText;
			if(!___x___x_xx_x_xx__x___xx[lineIndex].StartsWith("\uF405"))
			{
				string newContent = _x_xxx_x_x___x_x_x_xxx_(___x___x_xx_x_xx__x___xx[lineIndex]);
				____x_x_xx_xxxxxx_xx__[sectionId].____x__x_xx_x______x_x_ += WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x__x_____x_xx_xx_x_x_x_(newContent);
				____x_x_xx_xxxxxx_xx__[sectionId]._xx_xxx_x__xxx__xxx_x_ += newContent.Length + 1;
			}

			_x____xxxx_xxxx_xxxx___(lineIndex);
		}

		/// <summary>
		/// Removes lineCount lines starting at startLine from both parallel lists. It subtracts
		/// their counter contributions, reruns layout, marks the section and raises the change
		/// event. Every subtraction goes to the section of startLine. The contents are read before
		/// RemoveRange because they are needed to compute what to subtract.
		/// </summary>
		private void ____xxxxxx___xx_xx_xx_x(int startLine,int lineCount,_xxx_xxxxxxx__xx_x___x_ changeSource,__x__x_xxxx____xxx____ changeOrigin)
		{
			Guid sectionId = _xx_x__xx_____x_x_x_____(startLine);

			for(int lineIndex=startLine; lineIndex<startLine+lineCount;lineIndex++)
			{
				if(!___x___x_xx_x_xx__x___xx[lineIndex].StartsWith("\uF405"))
				{
					string content = _x_xxx_x_x___x_x_x_xxx_(___x___x_xx_x_xx__x___xx[lineIndex]);

					____x_x_xx_xxxxxx_xx__[sectionId].____x__x_xx_x______x_x_ -= WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x__x_____x_xx_xx_x_x_x_(content);
					____x_x_xx_xxxxxx_xx__[sectionId]._xx_xxx_x__xxx__xxx_x_ -= content.Length + 1;
				}
			}

			// The text list and the layout list are trimmed by the same range so that index i
			// keeps referring to the same line in both.
			___x___x_xx_x_xx__x___xx.RemoveRange(startLine,lineCount);

			___xx_xxx_xx_xxxxx_xx__.RemoveRange(startLine,lineCount);

			// After the removal, startLine is the first line that followed the removed block, so
			// layout restarts there.
			_x____xxxx_xxxx_xxxx___(startLine);

			____x_x_xx_xxxxxx_xx__[sectionId].___x_xx_xx_x_xxx___x___x = true;

			// Raised only when there is at least one subscriber, after the lists and counters
			// already reflect the removal.
			___x__xxxx_x___x_xx__x?.Invoke(this, new __x_xx__x_x___xxxx___xx(____x_x_x____x_x_x_x__xx.__x_x_x_xxxxx__x_____, startLine, lineCount, true, true, changeSource,changeOrigin));
		}

		private void _x____x_x_x_xxxx_xxx____(int lineIndex,string text)
		{
			Guid sectionId = _xx_x__xx_____x_x_x_____(lineIndex - 1);

			___x___x_xx_x_xx__x___xx.Insert(lineIndex, text);

			___xx_xxx_xx_xxxxx_xx__.Insert(lineIndex, new _____xx_x___xxx_x__xx___(_x__xxx_xx_x___xx_xx__x.___x_x_x_xxx_________x, 0, 0));

			_x____xxxx_xxxx_xxxx___(lineIndex);

			if(!text.StartsWith("\uF405"))
			{
				string content = _x_xxx_x_x___x_x_x_xxx_(___x___x_xx_x_xx__x___xx[lineIndex]);
				____x_x_xx_xxxxxx_xx__[sectionId].____x__x_xx_x______x_x_ += WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x__x_____x_xx_xx_x_x_x_(content);
				____x_x_xx_xxxxxx_xx__[sectionId]._xx_xxx_x__xxx__xxx_x_ += content.Length + 1;
			}
		}

		/// <summary>
		/// Recomputes layout records from startLine to the end of its section and returns how many
		/// records it set. It starts from the previous line's first indent when that line lies in
		/// the same section, or from the section's base indent otherwise. Non-outline sections give
		/// every line the same kind and both indents equal to that start value. Outline sections
		/// derive a per-line offset from the parsed line.
		/// </summary>
		private int _x____xxxx_xxxx_xxxx___(int startLine)
		{
			int updatedCount = 0;

			Guid sectionId = _xx_x__xx_____x_x_x_____(startLine);

			__x_____xx____x_x____x_ sectionStart, sectionEnd;

			__xx__x_xx__xx__xxxx_x_(sectionId, false, out sectionStart, out sectionEnd);

			int baseIndent = ____x_x_xx_xxxxxx_xx__[sectionId]._xxx___xx___xxxxxx;

			bool isOutline = ____x_x_xx_xxxxxx_xx__[sectionId].__xxxx__xxxxxx___xx__x;

			int indent = baseIndent;

			if(startLine - 1 >= sectionStart.___x__x_x_xx____x_x_x_x_)
			{
				indent = ___xx_xxx_xx_xxxxx_xx__[startLine - 1].___x__x_xxx____x___x_x_;
			}

			for(int lineIndex = startLine; lineIndex <= sectionEnd.___x__x_x_xx____x_x_x_x_;lineIndex++)
			{
				if(!isOutline)
				{
					___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ = _x__xxx_xx_x___xx_xx__x._xxxx__x_xxxxx_x____xx;
					___xx_xxx_xx_xxxxx_xx__[lineIndex].___x__x_xxx____x___x_x_ = indent;
					___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x = indent;
					updatedCount++;
				}
				else
				{
					string line = _xx__xx________x______(lineIndex);

					_x___x_xxxx__xxx_xx_ kind ;
					int explicitIndent ,depth,offset;
					bool isContinued ;
					_x_xx_xxx_x___xx____xxx_ format;
					int unusedValue,matchValue;
					kind = ____xxxx_x_x___x__x__._xx_______xx_xx__x___x__(line,__x_x__xxxx__x_x_x_xxxxx(lineIndex),out format ,out explicitIndent,out unusedValue,out matchValue,___xx___x_xx_xx_x_x_x_);

					depth=____xxxx_x_x___x__x__._xxx_x_x__xxxxx_xxx(line);

					offset=0;

					// Bullet kinds indent their continuation by depth + 1. For example, depth 2
					// gives offset 3.
					if(kind==_x___x_xxxx__xxx_xx_.BulletDone||kind==_x___x_xxxx__xxx_xx_.BulletOrdered||kind==_x___x_xxxx__xxx_xx_.BulletTodo||kind==_x___x_xxxx__xxx_xx_.BulletUnordered)
					{
						offset=depth+1;
					}

					// A line that starts with one marker and has a second marker found, searching
					// from column 2, exactly at Length - 2 gets offset -1.
					if(line.StartsWith(_x_____x__xxx__xxxx_x_("HC", "²ÊS\u0091°\u00A0R")) && line.IndexOf(_x_____x__xxx__xxxx_x_("OF", "û\"^è)âýè¯1"), 2) == line.Length - 2)
					{
						offset = -1;
					}

					isContinued =____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(line,out matchValue);

					// A global flag switches continuation handling off entirely.
					if(___xx_____xxx_x______x._x_x____x__x_x__x__x_xx_)
					{
						isContinued=false;
					}

					// The first line of a run of continued lines gets offset 1, and any later line
					// in the run gets 2. The run is detected by parsing the previous line the same
					// way.
					if(isContinued)
					{
						offset=1;
						bool isFirst = false;
						if(lineIndex==0)
						{
							isFirst=true;
						}
						else
						{
							isFirst=!____xxxx_x_x___x__x__.____xx___xx_x_x___x___x_(_xx__xx________x______(lineIndex-1),out matchValue);
						}
						if(!isFirst)
						{
							offset=2;
						}
					}

					if(_______xxxx___xx_x_x_x(lineIndex))
					{
						int leadingSpaces = 0;
						for(int charIndex=0;charIndex<line.Length;charIndex++)
						{
							if(line[charIndex] != ' ')
							{
								break;
							}
							leadingSpaces++;
						}

						// Leading spaces count in whole units. For example, with depth 1, 9
						// leading spaces and a divisor of 4, the offset is 1 + 1 + 2 = 4.
						offset=1+depth+leadingSpaces/___xx_____xxx_x______x._x_x_xxx_xxx_xxx__x_xx_x;
					}

					// An explicit indent from the parse overrides every offset chosen above.
					if(explicitIndent>0)
					{
						offset=explicitIndent;
					}

					// Kinds 2 through 7 without an explicit indent set a new indent of baseIndent
					// + (kind - 1). For example, kind 4 under base 0 gives 3. That value depends
					// only on the base and the kind.
					if((int)kind>=2 && (int)kind<=7 && explicitIndent==0 && !_______xxxx___xx_x_x_x(lineIndex))
					{
						// Reaching such a line after the first one ends the pass, because its own
						// indent and everything it governs do not depend on the lines changed
						// above. That line is not counted.
						if(lineIndex>startLine)
						{
							break;
						}

						int level = (int)kind-2+1;

						indent= baseIndent + level;

						___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ = _x__xxx_xx_x___xx_xx__x.__xxxx_xx_x______xxx__x_;
						___xx_xxx_xx_xxxxx_xx__[lineIndex].___x__x_xxx____x___x_x_ = indent;
						___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x = indent;
					}
					else
					{
						if(line.StartsWith("\uF405"))
						{
							___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ = _x__xxx_xx_x___xx_xx__x.__x__x__x_xxxx_xx_xxxxx_;
						}
						else
						{
							// A line counts as blank when it is whitespace only, or when either of
							// the two helper checks reports it empty.
							bool isBlank =line.Trim().Length==0 ||____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(line)||__x___x__x_x_x_______xx_.__xx__xxx__xx_x___xx__x(line).Length==0;
							___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ = isBlank ? _x__xxx_xx_x___xx_xx__x.__x_x__x___x_xx___x__ : _x__xxx_xx_x___xx_xx__x.___x_x_x_xxx_________x;
						}

						___xx_xxx_xx_xxxxx_xx__[lineIndex].___x__x_xxx____x___x_x_ = indent;
						// The second indent adds the offset and the global _xxxx_xx__xxxxx_x___xx
						// to the current indent, while the first indent stays at the running
						// indent.
						___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x = indent+offset+_xxxx_xx__xxxxx_x___xx;
					}

					if(line.Contains('\uF403') && lineIndex==sectionEnd.___x__x_x_xx____x_x_x_x_ && lineIndex>0)
					{
						___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x=___xx_xxx_xx_xxxxx_xx__[lineIndex-1].__x____xxx_____xx__x_x_x;
					}

					if(lineIndex>0 && _xx__xx________x______(lineIndex-1).Contains('\uF403'))
					{
						___xx_xxx_xx_xxxxx_xx__[lineIndex-1].__x____xxx_____xx__x_x_x=___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x;
					}

					updatedCount++;
				}
			}

			return updatedCount;
		}

		public __x_____xx____x_x____x_ _xxxx____xxxx__xxxx_xxxx(string searchText,int lineIndex)
		{
			return __x_xxx____x_x_______x_x(searchText,__x___________x_x_x____(lineIndex),__xxx_x__x______xx___(lineIndex));
		}

		/// <summary>
		/// Returns the position of the first occurrence of searchText between start and end, or the
		/// ____x____xxxxxxx__xx__x_ sentinel when there is none. Matches never span lines. The
		/// first line is searched from the start column, and the last line is cut at the end
		/// column, so a match must end before it.
		/// </summary>
		public __x_____xx____x_x____x_ __x_xxx____x_x_______x_x(string searchText,__x_____xx____x_x____x_ start,__x_____xx____x_x____x_ end)
		{
			for(int lineIndex=start.___x__x_x_xx____x_x_x_x_;lineIndex<=end.___x__x_x_xx____x_x_x_x_;lineIndex++)
			{
				string line = _xx__xx________x______(lineIndex);

				int startColumn = 0;

				if (lineIndex == start.___x__x_x_xx____x_x_x_x_)
				{
					startColumn = start.________xxx_x__x___xx__x;
				}

				if (lineIndex == end.___x__x_x_xx____x_x_x_x_ && end.________xxx_x__x___xx__x < line.Length)
				{
					line = line.Remove(end.________xxx_x__x___xx__x);
				}

				int foundColumn = line.IndexOf(searchText,startColumn);

				if(foundColumn != -1)
				{
					return new __x_____xx____x_x____x_(lineIndex,foundColumn);
				}
			}
			return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
		}

		/// <summary>
		/// Returns the second indent that governs a line, or -1 with a logged diagnostic (code
		/// 1716) when the index lies outside the layout list.
		/// </summary>
		public int _xx_xxxxx_x__x_____x_xx_(int lineIndex)
		{
			if(lineIndex< 0|| lineIndex>=___xx_xxx_xx_xxxxx_xx__.Count)
			{
				__xx___x_x_xxxxx_xx__x_.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_x_____x__xxx__xxxx_x_("ÅìäØëÑÀÚÔ¤\u0084ª\u00A0¸\u0088Ã", "d\"1Êý") + $"{lineIndex}" + _x_____x__xxx__xxxx_x_("", "") + $"{___xx_xxx_xx_xxxxx_xx__.Count}" + _x_____x__xxx__xxxx_x_("oh\u0003?3\u0001(\u001D\u000Cîó´µ", "\u008EôÐìCÆË\u000B") + $"{__x__xx_x_____xx_x_x_x__}" + _x_____x__xxx__xxxx_x_("v\u007F/\n\u001A\u0014ðàþð¾ÄÂ×\u009A³\u00AD»£¯\u008A\u0082\u009C\u009E!%>8=w_SZ+\u0013<4?\u0006P{", "ip\u0086÷÷Â$J") + $"{new System.Diagnostics.StackTrace()}"), 1716);
				return -1;
			}

			if(___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_==_x__xxx_xx_x___xx_xx__x.__x_x__x___x_xx___x__||___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_==_x__xxx_xx_x___xx_xx__x.__x__x__x_xxxx_xx_xxxxx_)
			{
				for(int nextLine = lineIndex +1; nextLine < ___xx_xxx_xx_xxxxx_xx__.Count; nextLine++)
				{
					if(___xx_xxx_xx_xxxxx_xx__[nextLine].___x_xx___xxxxx_xxx_x_x_ != _x__xxx_xx_x___xx_xx__x.__x_x__x___x_xx___x__)
					{
						return ___xx_xxx_xx_xxxxx_xx__[nextLine].__x____xxx_____xx__x_x_x;
					}
				}
			}

			return ___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x;
		}

		public bool _____xx__x_x__xxxx_x___(int lineIndex)
		{
			if(___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ == _x__xxx_xx_x___xx_xx__x.__x_x__x___x_xx___x__ || ___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ == _x__xxx_xx_x___xx_xx__x.__x__x__x_xxxx_xx_xxxxx_ || ___xx_xxx_xx_xxxxx_xx__[lineIndex].___x_xx___xxxxx_xxx_x_x_ == _x__xxx_xx_x___xx_xx__x._xxxx__x_xxxxx_x____xx) {
				return false;
			}
			int indent = ___xx_xxx_xx_xxxxx_xx__[lineIndex].__x____xxx_____xx__x_x_x;

			for(int nextLine = lineIndex+1; nextLine<__x__xx_x_____xx_x_x_x__;nextLine++)
			{
				if(___xx_xxx_xx_xxxxx_xx__[nextLine].___x_xx___xxxxx_xxx_x_x_ != _x__xxx_xx_x___xx_xx__x.__x_x__x___x_xx___x__ && !_x__x_xxxx___xxxxx_xx_x(nextLine))
				{
					return ___xx_xxx_xx_xxxxx_xx__[nextLine].__x____xxx_____xx__x_x_x > indent;
				}
			}
			return false;
		}
	}
}
