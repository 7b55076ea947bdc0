using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
	public partial class ______xx____x___xxx____x
	{
		internal string GetMarkdown(__x_x_xxxx___x_xx____xxx range)
		{
			if(__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
			{
				string[] lines = _xxxxx_x___xx___xx_____x.__x_x_xxx_x_xxxx___xx_x_(__xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____),false);
				// The last entry of the split is left as it is; only the entries before it are
				// converted.
				for(int i=0;i<lines.Length-1;i++)
				{
					string line =_xxxxx_x___xx___xx_____x.__xx___xxx_____xx__xxxxx(lines[i],null);
					__x___xx_x_x_xxx__x_xxx._____xx_xxxxxxx_xxxx_x(line,false,
						(organizer)=>
						{
							line = organizer._x_xx__x_xx__xx_x_xx_xx_.GetMarkdown(organizer.___x_xxxx__xx_xx_xxx_x);
						});
					line=line.Replace(_xx__xxxxxxx_x_x_x_x___x("}","ßjOÝ\t»H\u009EÁâé@\u0090"),_xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx);
					lines[i]=line;
				}
				return string.Join(_xx__xxxxxxx_x_x_x_x___x("ç","ð6@4ò\u0004*ðHN¿×\u008E"),lines);
			}
			else
			{
				List<___valleren_x> paragraphs=__x_x_xxx_xx_____x_xx___(range,false, false, false);
				System.Text.StringBuilder builder=new System.Text.StringBuilder();
				foreach(___valleren_x paragraph in paragraphs)
				{
					if(paragraph._____xxxx_x_x__x_x_x_xxx)
					{
						// A newline goes before every paragraph except the first, so the text has
						// no leading or trailing break.
						if(builder.Length>0)
						{
							builder.Append('\n');
						}
						builder.Append(__xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(paragraph.__xx_x_x_x__xxx__x__x___));
					}
					else
					{
						string plainText=paragraph._x_x__xx_xxxxxx___x_(false,true);
						bool isPatternA=_xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(plainText);
						bool isPatternB=_xxxxx_x___xx___xx_____x._x_____xxxxx_xxx____x_(plainText);
						bool isPatternC=_xxxxx_x___xx___xx_____x._x_xx_xx___x_____x_xxxxx(plainText);
						int number;
						bool isNumbered=_xxxxx_x___xx___xx_____x._xxx_x_xx______x__x____x(plainText,out number);
						if(!isPatternA&&!isPatternB&&!isPatternC&&!isNumbered)
						{
							string text=paragraph._x_x__xx_xxxxxx___x_(true,true);
							List<_x_xxxx_x___xxxx__xx__x_> spans=__xx__xxx_x__x_x_____xxx._xxxxxx_xx___x_x__x_xx_(text,__xx__xxx_x__x_x_____xxx.____x_xxxxxxx___x____x__(paragraph.__xx_x_x_x__xxx__x__x___),__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(paragraph.__xx_x_x_x__xxx__x__x___));
							for(int i=0;i<text.Length;i++)
							{
								_xxxx___x__x___xx_x_____ ch = paragraph.___x_xx_xx______x_x____[i];
								// A character is marked when it lies inside a span, or when it was
								// already marked and is a space (code 32) or meets the second
								// test, so marked spaces and those characters between spans keep
								// their marking.
								ch._x_xxx____x_xxx_xx__x_x_=(IsInsideSpan(i,spans)||(paragraph.___x_xx_xx______x_x____[i]._x_xxx____x_xxx_xx__x_x_ && (paragraph.___x_xx_xx______x_x____[i].__x_xxxx_xxxx_x_______x==32 || paragraph.___x_xx_xx______x_x____[i]._x_xx_x___xx_x___xxx)));
							}
						}
						if(builder.Length>0)
						{
							builder.Append('\n');
						}
						__x_x_xxxx___x_xx____xxx newRange;
						// Each paragraph is converted alone, and only its first output line is
						// kept.
						List<string> lines=_x___xxx__x__x_xxxxxx_x_(new List<___valleren_x>() { paragraph },out newRange);
						builder.Append(lines[0]);
					}
				}
				return builder.ToString();
			}
		}
		/// <summary>
		/// Spans are walked in order, and the last span of the matching kind that starts at or
		/// before the index decides the result; the walk stops at the first such span that starts
		/// after it. With no such span the answer is false.
		/// </summary>
		private bool IsInsideSpan(int index,List<_x_xxxx_x___xxxx__xx__x_> spans)
		{
			bool result=false;
			for(int i=0;i<spans.Count;i++)
			{
				if(spans[i]._x_xx_x__x__xx_x_x_xxx==_xxxx_x__x_x__x_x_x_xx.___x________xx_____xxx_x)
				{
					if(spans[i]._x_xx_xx__x_xxxxx_xxx_xx>index)
					{
						return result;
					}
					result=spans[i].__xx__x_xxx__xxx_x_xxx_;
				}
			}
			return result;
		}
		internal List<___valleren_x> GetParagraphsForRange(__x_x_xxxx___x_xx____xxx range)
		{
			// Returns null rather than an empty list when the range fails this check, so callers
			// must test for null.
			if(!range._xxx_x_x__xxxxx___xx__)
			{
				return null;
			}
			List<___valleren_x> paragraphs=__x_x_xxx_xx_____x_xx___(range,false, false, false);
			paragraphs = _x_xxxx_xx__xx__xx___xx_(paragraphs,false);
			// When the first or last paragraph has the format flag set, only the first matching
			// paragraph scanning from that end has its characters cleared, and the loop then
			// stops.
			if(paragraphs.Count>0)
			{
				if(paragraphs[0]._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x)
				{
					for(int i=1;i<paragraphs.Count;i++)
					{
						if(paragraphs[i].___x_xx_xx______x_x____.Count>0 && paragraphs[i].___x_xx_xx______x_x____[0]._xx__xxxx_x_x__xx__xx__)
						{
							paragraphs[i].___x_xx_xx______x_x____.Clear();
							break;
						}
					}
				}
				if(paragraphs.Count>1 && paragraphs[paragraphs.Count-1]._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x)
				{
					for(int i=paragraphs.Count-1;i>=0;i--)
					{
						if (paragraphs[i].___x_xx_xx______x_x____.Count > 0 && paragraphs[i].___x_xx_xx______x_x____[0]._xx__xxxx_x_x__xx__xx__)
						{
							paragraphs[i].___x_xx_xx______x_x____.Clear();
							break;
						}
					}
				}	
			}
			return paragraphs;
		}
		internal string BuildInsertedText(List<___valleren_x> paragraphs,__x_x_xxxx___x_xx____xxx range, out  __x_x_xxxx___x_xx____xxx resultRange)
		{
			if (__xx__xxx_x__x_x_____xxx._x__xx_x_x_xx__xx_xx__x(range._xx_x_x_xx_xx_x___xx_, range._x_xxx__xx___xxxx__x__x))
			{
				return _x___x___x___x__x__xx(range, out resultRange, (organizer) =>
					{
						string text;
						__x_x_xxxx___x_xx____xxx innerRange;
						text= organizer._x_xx__x_xx__xx_x_xx_xx_.BuildInsertedText(paragraphs, organizer.___x_xxxx__xx_xx_xxx_x, out innerRange);
						return new ______xx____x___xxx____x._xxxxxx__xxxx_xxx___() { _x___x_____x___x__x_x__x=text, _x_xx_x__xxx___x__xx__x = innerRange };
					},false);
			}
			___valleren_x target;
			List<___valleren_x> result;
			if(range._xxx_x_x__xxxxx___xx__)
			{
				target=__x___x_x_x__x______xxxx(__x_x_xxx_xx_____x_xx___(range,false, false, false)).First();
			}
			else
			{
				if(__xx__xxx_x__x_x_____xxx._____xx____x______x__x_x(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____))
				{
					_x_x_x___x_x_xxxxx_x__.___xxx_xxxxx__x__xx_(range._xx_x_x_xx_xx_x___xx_);
					__x_x_xxxx___x_xx____xxx adjustedRange=new __x_x_xxxx___x_xx____xxx(new _xx___xx_xxx____x___() { _x___xx_x_xx_xx__x_x____ = range._xx_x_x_xx_xx_x___xx_, _xxx___xxx__x___x_x____ = range._xx_x_x_xx_xx_x___xx_, __x___x_x_x_x_xx____x_ = range._xx_x_x_xx_xx_x___xx_ });
					// When the selection starts at offset 0, the collapsed range is moved one
					// position forward before the call recurses.
					if(range._xx_x_x_xx_xx_x___xx_._xx___x__x___x__x_x_____==0)
					{
						__xx_x____xxxxxx_xx___x_ position=__xx_x____xxxxxx_xx___x_._xxx___x_____x___xx__xxx(range._xx_x_x_xx_xx_x___xx_, 1);
						adjustedRange=new __x_x_xxxx___x_xx____xxx(new _xx___xx_xxx____x___() { _x___xx_x_xx_xx__x_x____ = position, _xxx___xxx__x___x_x____ = position, __x___x_x_x_x_xx____x_ = position });
					}
					_x_x_x___x_x_xxxxx_x__.____x__x_x______xx__x__(adjustedRange, false);
					return BuildInsertedText(paragraphs,adjustedRange,out resultRange);
				}
				target = __x_x_xxx_xx_____x_xx___(range, false, false, false).First();
			}
			result=new List<___valleren_x>();
			for(int i=0;i<paragraphs.Count;i++)
			{
				___valleren_x paragraph=paragraphs[i];
				if(paragraphs.Count==1)
				{
					// Single-paragraph paste: the copied characters go in front of the first
					// character with the tested flag, or at position 0 when there is none.
					int insertAt = target.___x_xx_xx______x_x____.IndexOf(target.___x_xx_xx______x_x____.FirstOrDefault(c=>c.___xxxxxxx_xxxxx_____xx));
					insertAt = insertAt == -1 ? 0 : insertAt;
					target.____xxx_xxx_xx__x_xxxxx_(insertAt, paragraph.___x_xx_xx______x_x____);
					result.Add(target);
					return string.Join(_xx__xxxxxxx_x_x_x_x___x("]","1H±,E2û"), _x___xxx__x__x_xxxxxx_x_(result,out resultRange));
				}
				if(i == 0)
				{
					// The first pasted paragraph takes its paragraph format from the copy but
					// keeps the target's leading characters, up to the first flagged one, so the
					// start of the original line stays as it was.
					___valleren_x first=new ___valleren_x(new _xx______x_x__xx_xx_x__(paragraph._xx_xx__xxxxx_x__xxx__) ,target.__xx_x_x_x__xxx__x__x___+i);
					foreach (_xxxx___x__x___xx_x_____ ch in target.___x_xx_xx______x_x____)
					{
						if(ch.___xxxxxxx_xxxxx_____xx)
						{
							break;
						}
						first._x___xx__xxxx_x_xxx_(ch);
					}
					first.____xxx_xxx_xx__x_xxxxx_(first.___x_xx_xx______x_x____.Count,paragraph.___x_xx_xx______x_x____);
					result.Add(first);
				}
				else
					if(i==paragraphs.Count-1)
				{
					___valleren_x last = new ___valleren_x(new _xx______x_x__xx_xx_x__(paragraph._xx_xx__xxxxx_x__xxx__), target.__xx_x_x_x__xxx__x__x___ + i);
					last.____xxx_xxx_xx__x_xxxxx_(last.___x_xx_xx______x_x____.Count,paragraph.___x_xx_xx______x_x____);
					// For the last paragraph, the flagged characters of the target are appended,
					// and unflagged ones only while exactly three flagged characters have been
					// seen.
					int markupCount = 0;
					foreach (_xxxx___x__x___xx_x_____ ch in target.___x_xx_xx______x_x____)
					{
						if(ch.___xxxxxxx_xxxxx_____xx)
						{
							last._x___xx__xxxx_x_xxx_(ch);
							markupCount++;
						}
						else
						if(!ch.___xxxxxxx_xxxxx_____xx&& markupCount == 3)
						{
							last._x___xx__xxxx_x_xxx_(ch);
						}
					}
					result.Add(last);
				}
				else
				{
					// Middle paragraphs are renumbered to follow the target, so paragraph i gets
					// the target's index plus i.
					paragraph.__xx_x_x_x__xxx__x__x___ = target.__xx_x_x_x__xxx__x__x___+ i;
					result.Add(paragraph);
				}
			}
			return string.Join(_xx__xxxxxxx_x_x_x_x___x(" ","j\u009Eâ>"),_x___xxx__x__x_xxxxxx_x_(result,out resultRange));
		}
		internal void InsertParagraphs(List<___valleren_x> paragraphs,__x_x_xxxx___x_xx____xxx range)
		{
			// The text is built first, because building it also yields the range that is selected
			// once the text has been replaced.
			string text=_x_x_x___x_x_xxxxx_x__._x_xx__x_xx__xx_x_xx_xx_.BuildInsertedText(paragraphs,range, out __x_x_xxxx___x_xx____xxx newRange);
			__xx_x____xxxxxx_xx___x_ start = _x_x_x___x_x_xxxxx_x__.___x_x_x_x_x_xxx__xxx_xx.__x__xx__xxxx___xxxxxx__(range._xx_x_x_xx_xx_x___xx_.__xx__xxx___x__x_x_____);
			__xx_x____xxxxxx_xx___x_ end = _x_x_x___x_x_xxxxx_x__.___x_x_x_x_x_xxx__xxx_xx.___x__x_xx__x_xxx_xxxxx(range._x_xxx__xx___xxxx__x__x.__xx__xxx___x__x_x_____);
			bool changed;
			_x_x_x___x_x_xxxxx_x__.___x_xxx____xxx_xx_xxxxx(text, start, end, out changed, false);
			_x_x_x___x_x_xxxxx_x__.____x__x_x______xx__x__(newRange, false);
		}
		internal void ApplyCharFormat(List<___valleren_x> paragraphs, _xxxx___x__x___xx_x_____ format)
		{
			if(format==null)
			{
				return;
			}
			// Formatting is applied only when no paragraph has characters that differ from a plain
			// character; one formatted character anywhere cancels the whole call.
			if(paragraphs.Any((___valleren_x p)=>HasFormattedChars(p)))
			{
				return;
			}
			foreach(___valleren_x paragraph in paragraphs)
			{
				foreach(_xxxx___x__x___xx_x_____ ch in paragraph.___x_xx_xx______x_x____)
				{
					ch.__xxxx_x_x_x_x__xxx_x_x(format);
				}
			}
		}
		private bool HasFormattedChars(___valleren_x paragraph)
		{
			_xxxx___x__x___xx_x_____ plainChar = new _xxxx___x__x___xx_x_____(default(Char?),false);
			if(paragraph.___x_xx_xx______x_x____.Any((_xxxx___x__x___xx_x_____ c)=> !c.____xxx_xxxx_xxx_x_x____(plainChar)))
			{
				return true;
			}
			return false;
		}
		private _xxxx___x__x___xx_x_____ GetCommonCharFormat(List<_xxxx___x__x___xx_x_____> chars)
		{
			_xxxx___x__x___xx_x_____ result=new _xxxx___x__x___xx_x_____(default(Char?),false);
			if(chars!=null && chars.Count>0)
			{
				result=chars[0];
				// The first element of the list is the accumulator itself, so it also receives the
				// merged values; flags are OR-ed, so a flag in the result is set when any
				// character has it.
				foreach(_xxxx___x__x___xx_x_____ ch in chars)
				{
					result.__xxxxx_xx________x__ |= ch.__xxxxx_xx________x__;
					result._xxx_xx____xxxxx___xxx |= ch._xxx_xx____xxxxx___xxx;
					result._xxxx_x_____xx_________ |= ch._xxxx_x_____xx_________;
					result._____x__x_xxx_x__x__xxx_ |= ch._____x__x_xxx_x__x__xxx_;
					result._xxx_xxx___x___xx__xxxx |= ch._xxx_xxx___x___xx__xxxx;
					if(result._xxxx___x__xxxx_xxx_x_x ||ch._xxxx___x__xxxx_xxx_x_x)
					{
						result.____xx____xx_x_x_x____ = _xx__xxxxxxx_x_x_x_x___x("\u001D","ª>p$É~°¦");
					}
					result.____x_x_x__x_xx_xx_xxxxx |= ch.____x_x_x__x_xx_xx_xxxxx;
					result.____xxx_________xxxx_x__ |= ch.____xxx_________xxxx_x__;
					result.___x_x_x__xxx_x__x_xxx_x |= ch.___x_x_x__xxx_x__x_xxx_x;
					result.__x_xx___x_x____xx__x_xx |= ch.__x_xx___x_x____xx__x_xx;
					result._xx__xxxx_x_x__xx__xx__ |= ch._xx__xxxx_x_x__xx__xx__;
					// Colors survive only when every character has the same one; any mismatch
					// leaves SKColor.Empty, and later equal mismatches stay Empty.
					if(result.__x__xx__x_x_xxxxxx_x_x !=ch.__x__xx__x_x_xxxxxx_x_x )
					{
						result.__x__xx__x_x_xxxxxx_x_x = SkiaSharp.SKColor.Empty;
					}
					if(result._x_x__x_x_xxxx__xx__x_ != ch._x_x__x_x_xxxx__xx__x_)
					{
						result._x_x__x_x_xxxx__xx__x_ = SkiaSharp.SKColor.Empty;
					}
				}
			}
			return result;
		}
		private _xx______x_x__xx_xx_x__ GetCommonParagraphFormat(List<_xx______x_x__xx_xx_x__> formats)
		{
			_xx______x_x__xx_xx_x__ result=new _xx______x_x__xx_xx_x__();
			if(formats!=null && formats.Count>0)
			{
				// The result is built from a copy of the first format, so the caller's formats are
				// not changed here.
				result=new _xx______x_x__xx_xx_x__(formats[0]);
				foreach(_xx______x_x__xx_xx_x__ format in formats)
				{
					if(result._xx____xxx_xxx_x_xx_ != format._xx____xxx_xxx_x_xx_)
					{
						result._xx____xxx_xxx_x_xx_ =
							__xxx_____x__x_x__x_x__x._xxxxxxx____x___x_x_x_x;
					}
					if(result._xxxx_xxx__xx_xxx_xx_x__ != format._xxxx_xxx__xx_xxx_xx_x__)
					{
						result._xxxx_xxx__xx_xxx_xx_x__ =
							_x__x__xxxxxx_x__xxxx___.Unknown;
					}
					if(result._x_xxx_______xxxxxxxx_x != format._x_xxx_______xxxxxxxx_x)
					{
						result._x_x___x__x_x_x_xx__x=
							_xx___xxx_xxx_xxxxxx___.___x___x__x___xx______x;
					}	
					if(result.__x_xxxx__xx___x_x_x___ != format.__x_xxxx__xx___x_x_x___)
					{
								result.__x_xxxx__xx___x_x_x___ = 0;
					}
					if(result._xxx__x_xx__x___xxxx__x != format._xxx__x_xx__x___xxxx__x)
					{
								result._xxx__x_xx__x___xxxx__x=0;
					}
					if(result.__xxxxx____x_x_x_x___x_ != format.__xxxxx____x_x_x_x___x_)
					{
								result.__xxxxx_xx_xx_xxxx_x_xxx = 0;
					}
					if(result._xxxxx_x_xx_xx_x___x__x != format._xxxxx_x_xx_xx_x___x__x)
					{
						result._xxxxx_x_xx_xx_x___x__x = false;
					}
					if(result.__xx_xx_______xx_x__x!= format.__xx_xx_______xx_x__x)
					{
						result.__xx_xx_______xx_x__x = false;
					}
				}
			}
			return result;
		}
	}
}
