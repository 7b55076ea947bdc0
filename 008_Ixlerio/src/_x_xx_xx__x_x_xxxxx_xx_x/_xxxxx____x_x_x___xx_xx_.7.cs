/*
 * Turns document lines into output text and tightens selections. One method trims whitespace,
 * punctuation or both from the ends of a RemarkRange. It steps positions through the line text and
 * rebuilds the selection around what is left. Another method appends a color suffix to attribute
 * text. The main export walks an inclusive line range: it applies caller replacements and
 * regex-driven word rewriting, splits each line into prefix, style and separator parts, and hands
 * lines with a block to a separate writer before jumping past them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;
using WelreLio;
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
	public partial class _xxxxx____x_x_x___xx_xx_
	{

		/// <summary>
		/// Returns the input unchanged when the range is empty, when either end equals the sentinel
		/// __xx__xx_x_x_x_x____x_, or when trimming would leave nothing. Otherwise it returns a new
		/// range whose ends skip the trimmed characters.
		/// </summary>
		public RemarkRange _xxx_x_____x___x_x_x__x_(RemarkRange range,bool trimWhiteSpace,bool trimPunctuation)
		{if (range._xx___xxxx__x_______x_x==range._xx_x_xx___xxxx__xxxxx__){return range;}
		// Computed before either end moves, so the rebuilt selection keeps the range's original
		// anchor end.
		bool anchorAtStart=range._xx___xxxx__x_______x_x==range.__x___xxxxxxxx_x_x_;
		// When these two fields are equal, the result collapses to a single position instead of
		// spanning start to end.
		bool extended=range._____xxx_xx_xxx_x_xx__x!=range.____xx__x__x____x____xx_;
		_____xx___xxxxxxx_x_xx__ start=range._xx___xxxx__x_______x_x;
		_____xx___xxxxxxx_x_xx__ end=range._xx_x_xx___xxxx__xxxxx__;
		if (start==_____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_ || end==_____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_)
		{return range;}
		// Moves start forward one position at a time. A position at or past the line's length is
		// never kept, so such positions are always stepped over.
		while(start<end)
		{string lineText=__x_xxxxx_x_x__xx___x_x_(start.__xx____xx______x__x____);
			// A disabled option counts as satisfied, so with both flags false the loop stops at
			// the first character inside the line.
			if (start._xx_xx_xx_xx_xx_x__x_<lineText.Length && (!trimWhiteSpace || !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(lineText[start._xx_xx_xx_xx_xx_x__x_]))&&
				(!trimPunctuation || !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx______x__x_x__x_xx(lineText[start._xx_xx_xx_xx_xx_x__x_])))
			{break;}
			start=__xx__xx_____xxxx_x__xx_(start,1,true);
		}
		if (start>=end)
		{return range;}
		// Mirrors the forward loop, but inspects the character before end. An end whose index is 0
		// is always stepped back.
		while(end>start)
		{string lineText=__x_xxxxx_x_x__xx___x_x_(end.__xx____xx______x__x____);
			if (end._xx_xx_xx_xx_xx_x__x_>0 && (!trimWhiteSpace || !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(lineText[end._xx_xx_xx_xx_xx_x__x_-1]))&&
				(!trimPunctuation || !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx______x__x_x__x_xx(lineText[end._xx_xx_xx_xx_xx_x__x_-1])))
			{break;}
			end=__xx__xx_____xxxx_x__xx_(end,-1,true);
		}
		// If the two scans met, nothing survives the trim, so the original range is returned
		// rather than an empty one.
		if (end <= start)
		{return range;}
		// Each end is passed through _xxx_xxxxxx_x_x_x___x_x with a different enum value, one
		// value for the start and one for the end.
		start=_xxx_xxxxxx_x_x_x___x_x(start,__x____xxx_x__x_x__xxxxx._x_xxxxx_x__xxxx__x_xx,false,false,false,false);
		end=_xxx_xxxxxx_x_x_x___x_x(end,__x____xxx_x__x_x__xxxxx.___x_xxxx_x_xxxxx_xx__x,false,false,false,false);
		____x__xx__x____xxx__x_x selection=new ____x__xx__x____xxx__x_x();
		// Example: with anchorAtStart true and extended false, all three selection positions
		// become the trimmed end. With extended true, the two span fields hold start and end, and
		// only this field follows the anchor.
		selection.__xx_x_xx__xxx_x____x_x=anchorAtStart?start:end;
		if (extended)
		{selection.__xxxx____xxx_____x_xx_x=start;
			selection.__xxxxxx____x___xxxxxx__=end;
		}
		else
		{selection.__xxxx____xxx_____x_xx_x=selection.__xxxxxx____x___xxxxxx__=anchorAtStart?end:start;}
		return new RemarkRange(selection);
		}

		/// <summary>
		/// Without a color this returns an empty string, not text. With a color, text is followed
		/// by an encoded prefix, the color formatted by the WelreLio helper, and an encoded suffix.
		/// </summary>
		private string _____x_xx__x____xxx__xAttribute(string text,SKColor? color)
		{if (color.HasValue)
			{return text+_xxxx_xx_x_xxxxx__x_xx_("F", "\r¯´ôåü")+WelreLio._xx_xx__xxxx_x____xx_xx.__xx_x_x_x_xxx_x_____x.__xxxx_xx_____x_xx__xx_(color.Value)+_xxxx_xx_x_xxxxx__x_xx_("\u0080", "[g÷\u0001Ä+¤\u0082");}
		return "";
		}

		/// <summary>
		/// Builds output for firstLine through lastLine inclusive. The optional replacements apply
		/// only to lines for which _____xx__x___x___xxx_x returns false.
		/// </summary>
		public string __x___x_x_x__x_xxx__xx(int firstLine,int lastLine,Dictionary<string,string> replacements=null)
		{using (Ixlerio.______xxxx_xx__xx_x____._x___x_x_xxxxx___x__x_ blocks=new Ixlerio.______xxxx_xx__xx_x____._x___x_x_xxxxx___x__x_(null,this))
			{StringBuilder output=new StringBuilder();
				// The count spans the whole call. Each line that passes the note check gets the
				// current number, and the count then increments.
				int noteNumber=1;
				for (int line=firstLine;line<=lastLine;line++)
				{string text=_x__xx_x___xxxx____x_x__(__x_xxxxx_x_x__xx___x_x_(line),line);
					// A line whose transformed text is null produces no output at all, not even
					// the trailing separator.
					text=_xx_x_______x_x_xx_x_x_x(text);
					if (text==null)
					{continue;}
					// A non-null block means the block writer further down writes this line's body
					// instead of the plain content.
					Ixlerio.______xxxx_xx__xx_x____._xxx_____xxxx_____xxxx_x block=blocks._xx_x__xx_xx_xx_x_xx_xx(line);
					if (block!=null)
					{output.Append(___x_x_x_xx__xx__x_x__x_);}
					// Replacements run in dictionary enumeration order, each on the result of the
					// one before, so a later key can rewrite an earlier value.
					if (!_____xx__x___x___xxx_x(line))
					{if (replacements!=null)
						{foreach (KeyValuePair<string,string> pair in replacements)
							{text=text.Replace(pair.Key,pair.Value);}
						}
						bool linked=false;
						// The three match collections only decide whether word rewriting is
						// needed. Their match positions are not used.
						MatchCollection firstMatches=_xxxx_x__xx____x__x__x__._x___xx_x_xx_xxxx__xxxxx.Matches(text);
						MatchCollection secondMatches=_xxxx_x__xx____x__x__x__.__xxx_x__x__xxx_xxx_.Matches(text);
						MatchCollection thirdMatches=_xxxx_x__xx____x__x__x__._x_xx_x__xxxxx_xx__x__.Matches(text);
						if (firstMatches.Count>0 || secondMatches.Count>0 || thirdMatches.Count>0)
						{string[] words=text.Split(' ',StringSplitOptions.None);
							for (int i=0;i<words.Length;i++)
							{string word=_xxx_____xx____x____x_x._xx_xxx_x_xxx___xxxx__(words[i]);string source=words[i];
								// Each check rebuilds words[i] from the untouched source word, so
								// when a word matches several patterns the last matching one wins.
								if (_xxxx_x__xx____x__x__x__.__x__xx___x__x_x_x_x_xx(_xxxx_x__xx____x__x__x__._x___xx_x_xx_xxxx__xxxxx,word))
								{words[i]=source.Replace(word, _xxxx_xx_x_xxxxx__x_xx_("i", "")+word+_xxxx_xx_x_xxxxx__x_xx_(">B", "")+word+_xxxx_xx_x_xxxxx__x_xx_("ã", ""));
									linked=true;
								}
								if (_xxxx_x__xx____x__x__x__.__x__xx___x__x_x_x_x_xx(_xxxx_x__xx____x__x__x__.__xxx_x__x__xxx_xxx_,word))
								{words[i]=source.Replace(word, _xxxx_xx_x_xxxxx__x_xx_("\u0098", "")+word+_xxxx_xx_x_xxxxx__x_xx_("", ",8!\\ý¦")+word+_xxxx_xx_x_xxxxx__x_xx_("\u0097", ">än-ßøÆ\u001Cªôb"));
									linked=true;
								}
								if (_xxxx_x__xx____x__x__x__.__x__xx___x__x_x_x_x_xx(_xxxx_x__xx____x__x__x__._x_xx_x__xxxxx_xx__x__,word))
								{words[i]=source.Replace(word, _xxxx_xx_x_xxxxx__x_xx_("\u0014", "")+word+_xxxx_xx_x_xxxxx__x_xx_("u\u0007BX(q", "Y\níÖ>\u0018ûþ\\¡\u009D°")+word+_xxxx_xx_x_xxxxx__x_xx_("\u0012", ""));
									linked=true;
								}
							}
							// Text is replaced only if some word was rewritten. The rebuild
							// appends the encoded separator after every word, including the last.
							if (linked)
							{text="";
								foreach (string w in words)
								{text=text+w+_xxxx_xx_x_xxxxx__x_xx_(".", "ëGÜý\u001E\u0018<ÊbKÝZ");}
							}
						}
					}
					string content="";
					if (block==null)
					{content=text;}
					_x__xx__xx__xx_xx_xxxxx style=_x__xx__xx__xx_xx_xxxxx.Default;
					___x_xxxxxxxxx___xx__xx separatorStyle=___x_xxxxxxxxx___xx__xx._xx___xx_x___x_xxxxxxx_x;
					// The marker test ignores case. Extra separators are added only where the line
					// before or after fails _____xx__x___x___xxx_x.
					bool isFence=text.StartsWith(_xxxx_xx_x_xxxxx__x_xx_("ð÷þ", "%ñn\u000B\u009E£"),StringComparison.OrdinalIgnoreCase);
					if (isFence && !_____xx__x___x___xxx_x(line-1))
					{output.Append(___x_x_x_xx__xx__x_x__x_);}
					bool styleOpened=false;
					if (!_____xx__x___x___xxx_x(line))
					{_xxx_____xx____x____x_x.____x_x__xxx_xx_xx___xxx(text,out content);
						// The prefix is the leading part of text that the splitter cut off from
						// content, and it is written back verbatim before the body.
						string prefix=text.Substring(0,text.Length-content.Length);
						style=_xxx_____xx____x____x_x._x_____x__x_xxxx_x__xx_x(content,out content);
						int newLinesInSeparator;
						separatorStyle=_xxx_____xx____x____x_x.___xxx_xx_xx_xxx__xxxx__(content,out newLinesInSeparator);
						// Drops the counted separator characters. The loop below writes them out
						// again as one encoded string each.
						content=content.Substring(newLinesInSeparator);
						if (!_x___x_x__xxx_xx_xx___x_(line))
						{if (_xxx_____xx____x____x_x._x_x_xx___x_xx_xx__xx_x_(content) || _xxx_____xx____x____x_x.____xxxx_x_____x_xx__xx_(text))
							{output.Append(___x_x_x_xx__xx__x_x__x_);}
						}
						// Only the block case sets styleOpened, so the closing wrapper after the
						// block writer appears only for styles opened here.
						if (style!=_x__xx__xx__xx_xx_xxxxx.Default)
						{if (block!=null)
							{output.Append(___x_x_x_xx__xx__x_x__x_+_xxxx_xx_x_xxxxx__x_xx_("\"AEE\u001A2<6:8YL", "oð°\r7±½ú")+_xxx_____xx____x____x_x._x_xxx__xx__xx__xxx__x__(style)+_xxxx_xx_x_xxxxx__x_xx_("ü¹¼¸\u0097\u0082Ë\u009Eis#vsM^TVK}jj", "îJø\u0095³h")+___x_x_x_xx__xx__x_x__x_+___x_x_x_xx__xx__x_x__x_);
								styleOpened=true;
							}
							else
							{output.Append(___x_x_x_xx__xx__x_x__x_+_xxxx_xx_x_xxxxx__x_xx_("Äswo{<P^HTZ{j", "")+_xxx_____xx____x____x_x._xxxx___x___xxx__x_x_xxx(style)+_xxxx_xx_x_xxxxx__x_xx_("u95\u0010\u001E\\\u000B\u000Bÿáñ¶ÒÆÃÞÊ¬£½à\u0088\u0086\u009C\u009F\u0099`74$", "\u0098¹½>å\u001E%Ù")+___x_x_x_xx__xx__x_x__x_+___x_x_x_xx__xx__x_x__x_);}
						}
						// The two special separator styles replace the first two characters of
						// content, so content must then hold at least two characters or Substring
						// throws.
						output.Append(prefix);
						//Write out any block separators
						for (int i=0;i<newLinesInSeparator;i++)
						{output.Append(_xxxx_xx_x_xxxxx__x_xx_("Î", ""));}
						//Replace md block separators as necessary
						if (separatorStyle==___x_xxxxxxxxx___xx__xx._xxxx_xx_xx__xx___x_xxx)
						{content=_xxxx_xx_x_xxxxx__x_xx_("»½ÿ\u008Bï\u0099", "Ew?\u009A\u0091ÄÆY\r")+content.Substring(2);}
						else if (separatorStyle==___x_xxxxxxxxx___xx__xx.___xxx____xxx____x_xxxx)
						{content=_xxxx_xx_x_xxxxx__x_xx_("\u007Fy;\u001F3U", "s{O\u0014¯")+content.Substring(2);}
						content=___xx_xx__x_x__x__x_x__x(content);
					}
					if (block==null)
					{output.Append(content);}
					// Trailing output is skipped for excluded lines, fence lines and text the
					// helper flags. Otherwise a styled line gets its closing sequence, and a plain
					// line gets a separator chosen by ____xxxx_x_____x_xx__xx_.
					if (!_____xx__x___x___xxx_x(line) && !_x__xxxxx_x__xx_xxx(line) && !isFence && !_xxx_____xx____x____x_x._xxxxxx_xx_x_xxxxx__(text))
					{if (style!=_x__xx__xx__xx_xx_xxxxx.Default)
						{output.Append(___x_x_x_xx__xx__x_x__x_+___x_x_x_xx__xx__x_x__x_+_xxxx_xx_x_xxxxx__x_xx_("7=jPF@\u000B", "\u0002Æä][Ã>\u0096Q{\r°¹G")+___x_x_x_xx__xx__x_x__x_);}
						else
						{if (text.Length>0 && !__x_xx_______x__x___x(line) && !_x_xx_xx_xxxx__xx_x__x(line) && separatorStyle==___x_xxxxxxxxx___xx__xx._xx___xx_x___x_xxxxxxx_x)
							{if (_xxx_____xx____x____x_x.____xxxx_x_____x_xx__xx_(text))
								{output.Append(___x_x_x_xx__xx__x_x__x_);}
								else
								{output.Append(_xxxx_xx_x_xxxxx__x_xx_("v3*a", "Å^Bã\u0018h\u009AÁª"));}
							}
							if (text.Length==0 && __x_xx_______x__x___x(line))
							{output.Append(_xxxx_xx_x_xxxxx__x_xx_("Æ`{.", ""));}
						}
						if (_x_xx_xx_xxxx__xx_x__x(line))
						{output.Append(_xxxx_xx_x_xxxxx__x_xx_("Y\rS\u0014àåê«¿ÌÎÓÝ©©©ø", "")+noteNumber+_xxxx_xx_x_xxxxx__x_xx_("CVSY\u001Cº", ""));
							noteNumber++;
						}
					}
					if (block!=null)
					{_xxxxx_x_x_xx_x__xxxxx_x(output,false,null,text,block,replacements,null,null,null);
						if (styleOpened)
						{output.Append(___x_x_x_xx__xx__x_x__x_+_xxxx_xx_x_xxxxx__x_xx_("\u0090\u009CÞ¨¾ñ", "¼\u0090ðn®\u0018<À")+___x_x_x_xx__xx__x_x__x_+___x_x_x_xx__xx__x_x__x_);}
						else
						{output.Append(___x_x_x_xx__xx__x_x__x_);}
						// Sets line to the block's __xxxx____x__x_x__x_xxxx value. The loop's
						// increment then resumes after that line, so the lines in between are not
						// visited here.
						line=block.__xxxx____x__x_x__x_xxxx;
					}
					output.Append(___x_x_x_xx__xx__x_x__x_);
					// Because line may have just jumped, this check looks past the block's value,
					// not necessarily at the next source line.
					if (isFence && !_____xx__x___x___xxx_x(line+1))
					{output.Append(___x_x_x_xx__xx__x_x__x_);}
				}
				return output.ToString();
			}
		}
	}
}
