/*
 * Command registered as "Notes.ExtractChildThought". It replaces the selected text, widened to
 * whole pieces, by passing a start, an end and a text to one call on the argument. It is shown
 * only in Edit mode, when a check on the owner passes and the selection spans a separator or more
 * than one line. When the document check on the selection holds, the columns are widened to cover
 * every separator-delimited part they touch, and the separators in the taken text are replaced.
 * Otherwise whole lines are taken, from column 0 of the first line to the end of the last.
 */
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using System.Linq;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.ExtractChildThought")]
    public class _xx_x_xxxxx_x_x_xxxx_x : _x___x__x___x_x__xxx__xx
    {
        public override bool _x____xxx_xx___x__xx___x( __x_xxx____xxx_xx_xx_xx_ ____xxx_x_x__x_x_xx_x )
        {
			// The base check and the flag on the editor state must both allow it.
			return base._x____xxx_xx___x__xx___x(____xxx_x_x__x_x_xx_x) && !_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xx_xxx__xx_x_x_x_x___xx;
        }
		public override bool _x_xxxx__xx_x__x_x_x_x(__x_xxx____xxx_xx_xx_xx_ _xxxxx_x_x_xx_____xx_x__)
		{
			bool hasSelection;
			// The test on start and end chooses how a selection is measured: either the text
			// between them must contain the separator, or the two positions must lie on different
			// lines.
			if(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._x__x_xx_xx____x__x__xx_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x,_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x))
				hasSelection=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x,_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x,false).Contains(Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_);
			else
				hasSelection=_xx__xxx___x__x____x___x.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___ != _xx__xxx___x__x____x___x.____x___xx_xx_x_xxxx__.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x._xx___xxx__xxxxxxxx_x___;
			// All three conditions are required: a qualifying selection, Edit mode, and the
			// owner's check.
			return hasSelection && _xx__xxx___x__x____x___x.____x_x____x_____xx_xxxx == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Edit && _xx__xxx___x__x____x___x._x____x__x_xx__x_x_xx_xx();
		}

        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			__x_xxxxx__x_xx__xxx start;
			__x_xxxxx__x_xx__xxx end;
			string text;
			
			if(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._x__x_xx_xx____x__x__xx_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x,_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x))
			{
				start=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x;
				end=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x;
				// Only the start line's text is split. The column widening below measures
				// positions against that one line.
				string lineText=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_.__x_xx_xx_xxxxxxxxxxx(start._xx___xxx__xxxxxxxx_x___);
				int startColumn=start.__x__x_xxxxxx__xx_x__xx;
				int endColumn=end.__x__x_xxxxxx__xx_x__xx;
				// The first segment whose span overlaps the start-to-end columns wins, and the
				// break below stops the search there.
				foreach(string segment in Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx._xxx__x____xx_xx___xxx__(lineText,false).ToList())
				{
					// A segment overlaps when it ends at or after the start column and begins at
					// or before the end column. Touching the boundary counts.
					if(lineText.IndexOf(segment)+segment.Length>=start.__x__x_xxxxxx__xx_x__xx && lineText.IndexOf(segment)<=end.__x__x_xxxxxx__xx_x__xx)
					{
						// Splitting on the separator with StringSplitOptions.None keeps empty
						// parts, so adjacent separators still yield entries.
						foreach(string part in segment.Split(new string[1]{Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_},System.StringSplitOptions.None).ToList())
						{
							if(lineText.IndexOf(part)+part.Length>=start.__x__x_xxxxxx__xx_x__xx && lineText.IndexOf(part)<=end.__x__x_xxxxxx__xx_x__xx)
							{
								// The columns only grow. For example, if the parts occupy 0–3 and
								// 4–7 and the selection is 2–5, the result is 0–7.
								startColumn=System.Math.Min(startColumn,lineText.IndexOf(part));
								endColumn=System.Math.Max(endColumn,lineText.IndexOf(part)+part.Length);
							}
						}
						break;
					}
				}
				// The widened columns are paired with the original line numbers. Only the columns
				// change.
				start=new __x_xxxxx__x_xx__xxx(start._xx___xxx__xxxxxxxx_x___,startColumn);
				end=new __x_xxxxx__x_xx__xxx(end._xx___xxx__xxxxxxxx_x___,endColumn);
				text=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(start,end,true);
				// Every separator in the taken text is swapped for a decoded replacement before it
				// is handed on.
				text=text.Replace(Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_,DecodeText("\u000c","é°G$È\u0095"));
			}
			else
			{
				int endLine=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x._xx___xxx__xxxxxxxx_x___;
				start=new __x_xxxxx__x_xx__xxx(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___,0);
				// The end column is set to the end line's full length, so the last line is taken
				// whole.
				end=new __x_xxxxx__x_xx__xxx(endLine,_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_.__x_xx_xx_xxxxxxxxxxx(endLine).Length);
				text=_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(start,end,true);
			}
            // Both branches set start, end and text before this call, so all three are definitely
            // assigned.
            _x__xxxxxxxxxx_x_xxx_._x__x_xxx_xx____x___x(start,end,text);
        }

		/// <summary>
		/// Same XOR helper as in the other commands. Character i is XORed with (seed + 7*i) % 255,
		/// where the seed is the sum of the key's first four characters.
		/// </summary>
		private static string DecodeText(string encoded, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[] chars=encoded.ToCharArray();
			for (int index=0;index<chars.Length;index++)
			{
				chars[index]=(char)(chars[index]^(seed+index*7)%255);
			}
			return new string(chars);
		}
    }
}
