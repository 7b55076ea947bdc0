/*
 * Turns paragraphs of a line-based document into text and inserts text into it, raising events as
 * it goes. One method rebuilds a paragraph with its structured ancestors and, optionally, its
 * deeper-level children as a single string. The insertion core works under a lock: it splices text
 * into a line, handles table rows and cells specially for one source, writes the resulting lines,
 * raises change events, refreshes the affected paragraph ranges and returns the position advanced
 * by the measured length change. Refreshing can arm a shared 500 ms timer whose handler makes one
 * pass over a collection and then detaches itself; the timer field, its flag and that pass share
 * one lock object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
	public partial class _x_x__x____xxxx_x_xx___
	{
		/// <summary>
		/// Walks upward from the paragraph to each nearer line with a lower level. It keeps the
		/// paragraph and every such ancestor whose parsed kind is neither Normal nor HR, and stops
		/// once the level reaches the block's base level; that base-level line is not kept.
		/// Example: a paragraph at level 3 with base 1 and ancestors at levels 2 and 1 yields the
		/// level-2 ancestor, if structured, and the paragraph. Lines are emitted root first, each
		/// one tab deeper than the previous, starting from indent.
		/// </summary>
		public string __xxxxxxxx_x_xx__x__xxxx(int paragraph,int indent,bool includeChildren,bool addMarker)
		{
			Guid blockId=___xxx__xx_x__x_xx_xx_(paragraph);
			var lines=new List<string>();
			int current=paragraph;
			// The base level comes from the block the paragraph belongs to, not from the paragraph
			// itself.
			int baseLevel=__x___xxx__x_x_xxxxxx_x[blockId].__x____x_x__xx_xxx_xxx;
			int level=__xxx___x_____xx__x__(current);
			while(current>=0)
			{
				string text=_xx_xxx__x_xx_x_x___x_(current);
				// The starting paragraph is always kept, whatever its kind.
				bool include=current==paragraph;
				if(!include)
				{
					____xx_x_xxxx_x_xxx__x_ kind=_xx_x__xx_x_xxxxx__x_xx._xxxxxxx____x_x____(text,_x_____xxx_xx__x__x__xx(current),out _x____xx__x__xx_xxx_xxx _,out int _,out int _,out int _,null);
					include=kind!=____xx_x_xxxx_x_xxx__x_.Normal&&kind!=____xx_x_xxxx_x_xxx__x_.HR;
				}
				if(include)
				{
					lines.Add(text);
				}
				current--;
				// Scans upward for the nearest line with a lower level; if none exists, current
				// drops below zero and the outer loop ends with level unchanged.
				for(;current>=0;current--)
				{
					int parentLevel=__xxx___x_____xx__x__(current);
					if(parentLevel<level)
					{
						level=parentLevel;
						break;
					}
				}
				if(level<=baseLevel)
				{
					break;
				}
			}
			var builder=new StringBuilder();
			// lines holds the paragraph first and the outermost ancestor last, so reading it
			// backwards puts ancestors first.
			for(int i=lines.Count-1;i>=0;i--)
			{
				string content=_xx_x__xx_x_xxxxx__x_xx.__x_x_xxxxxx_xxx__xx__(lines[i],out ____xx_x_xxxx_x_xxx__x_ kind,out string listMarker);
				string prefix;
				// List lines reuse their own marker as prefix; every other kind gets a fixed
				// prefix.
				if(kind is ____xx_x_xxxx_x_xxx__x_.BulletList or ____xx_x_xxxx_x_xxx__x_.NumberedList or ____xx_x_xxxx_x_xxx__x_.CheckList)
				{
					prefix=listMarker;
				}
				else
				{
					prefix=_xx_xx_xxxx____x__xxx__x("\"/","Ï(Õ:º/");
				}
				// indent is incremented after use, so child lines below are indented one step past
				// the last emitted line.
				builder.Append(new string('\t',indent++)+prefix);
				// Code lines are trimmed and wrapped in fixed strings; when the check holds for
				// the starting paragraph, every line is.
				if(kind==____xx_x_xxxx_x_xxx__x_.Code|| _xxxxx_x__xx_x__xxxxx_xx(paragraph))
				{
					builder.Append(_xx_xx_xxxx____x__xxx__x("¾","¥4V®j¦\u001F")+content.Trim()+_xx_xx_xxxx____x__xxx__x("¨","ôÑë"));
				}
				else
				{
					builder.Append(content);
				}
				if(addMarker)
				{
					builder.Append('\uF402');
				}
				// The separator goes only between lines, never after the last one.
				if(i>0)
				{
					builder.Append(_xx_xx_xxxx____x__xxx__x("3","ßþ»\u009EEÖàòätÁ¯tûÈù"));
				}
			}
			// Children are the following lines with a level above the paragraph's. The scan stops
			// at the first line whose level is not above it, at the first line with the given kind
			// value, or at the end of the lines.
			if(includeChildren)
			{
				int ownLevel=__xxx___x_____xx__x__(paragraph);
				current=paragraph+1;
				// lastBlank starts true, so leading blank children are dropped and runs of blanks
				// collapse to one: a blank line is written only after a non-blank one.
				bool lastBlank=true;
				bool firstChild=true;
				bool anyChild=false;
				for(;current<_xx_xx__x_x_xx_x___x_xx;current++)
				{
					if(_x___xx___xxxx__xx_xx___[current]._x_x__xx_x_x_xxxxx==___xx____xxx__xxxx___xxx._x_x_x______x__xxxx__x_x)
					{
						break;
					}
					level=__xxx___x_____xx__x__(current);
					if(level<=ownLevel)
					{
						break;
					}
					string childText=_xx_xxx__x_xx_x_x___x_(current);
					bool blank=childText.Trim().Length==0;
					if(!blank||!lastBlank)
					{
						builder.Append(_xx_xx_xxxx____x__xxx__x("Í","¦æ¢ÊµÅ"));
						// The first written child is preceded once by the field text, optionally
						// marked.
						if(firstChild)
						{
							firstChild=false;
							builder.Append(_____xxx___x_xxx__x_x_x);
							if(addMarker)
							{
								builder.Append('\uF402');
							}
							builder.Append(_xx_xx_xxxx____x__xxx__x("ò","\u0082\u0087$Ê\tÅ"));
						}
						for(int i=0;i<indent;i++)
						{
							builder.Append(_xx_xx_xxxx____x__xxx__x("ÔÑ","Ý}Ö¸Ì\u001BÈN\u008F"));
						}
						builder.Append(childText);
						if(blank)
						{
							builder.Append(_____xxx___x_xxx__x_x_x);
							lastBlank=true;
						}
						else
						{
							lastBlank=false;
						}
						if(addMarker)
						{
							builder.Append('\uF402');
						}
						anyChild=true;
					}
				}
				// If the last written child was not blank, a closing string and the field text
				// follow.
				if(anyChild&&!lastBlank)
				{
					builder.Append(_xx_xx_xxxx____x__xxx__x(";",""));
					builder.Append(_____xxx___x_xxx__x_x_x);
					if(addMarker)
					{
						builder.Append('\uF402');
					}
				}
			}
			return builder.ToString();
		}
		/// <summary>
		/// Flags the paragraph's block, then raises one event per line from first to last of the
		/// paragraph's range, telling each handler whether the line is the paragraph and whether it
		/// is the last. It returns last so callers can continue after the range. When the paragraph
		/// text passes the check, the shared timer is armed.
		/// </summary>
		int ____xx_x__xx_xx_x__x__xx(int paragraph,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin)
		{
			__x___xxx__x_x_xxxxxx_x[___xxx__xx_x__x_xx_xx_(paragraph)]._______x_x_x___x___xxx_x=true;
			_x_x__x_x_x___xx_xx_xxx(paragraph,out int first,out int last);
			for(int i=first;i<=last;i++)
			{
				_xx_x__x___x_x___x___x__?.Invoke(this,new _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______.___xxxxxx__x_x_x___xxxx,i,1,i==paragraph,i==last,source,origin));
			}
			if(_xx_x__xx_x_xxxxx__x_xx.__xx_x__xx__x_xx__xx__xx(_xx_xxx__x_xx_x_x___x_(paragraph)))
			{
				_xx_xx__x_xx__xxx___xx__();
			}
			return last;
		}
		/// <summary>
		/// The timer is created and started on first use only and keeps running afterwards. The
		/// flag records both that the handler is attached and that a pass is pending, so repeated
		/// calls before a tick attach the handler only once.
		/// </summary>
		void _xx_xx__x_xx__xxx___xx__()
		{
			lock(___x_xxx__x_x__x__xx_xxx)
			{
				if(__x_xx_xx_x____xxxx____==null)
				{
					__x_xx_xx_x____xxxx____=new Timer(500);
					__x_xx_xx_x____xxxx____.Start();
				}
				if(!_xx______x___x__x___x)
				{
					__x_xx_xx_x____xxxx____.Elapsed+=___x_xx__x_x__xx__x__xx;
					_xx______x___x__x___x=true;
				}
			}
		}
		/// <summary>
		/// Runs on a timer thread. With the flag set, it makes one pass and clears the flag. The
		/// handler is always detached afterwards, so each arming yields at most one pass, at the
		/// next tick.
		/// </summary>
		void ___x_xx__x_x__xx__x__xx(object sender,ElapsedEventArgs e)
		{
			lock(___x_xxx__x_x__x__xx_xxx)
			{
				if(_xx______x___x__x___x)
				{
					// Iterates a copy, so the collection can change during the calls without
					// breaking the enumeration. Entries in the matching state are passed on by
					// paragraph with no origin.
					foreach(var entry in __xx_xx_x_xxxxx_xx_.ToList())
					{
						if(entry._x____xxx_x_x_x_xx_xx_x_==_x_x__x____xxxx_x_xx___._x__x__x___x_x_x______x._xx__x_____x_x_xxx_x___)
						{
							__xxxx_x______x_xx_xxx(entry._xxxxxx_____x_x__xx_x_,_x_x____xxx_x_xxxxx___x_.__x_x_xxx_x__xx___x____,null);
						}
					}
					_xx______x___x__x___x=false;
				}
				__x_xx_xx_x____xxxx____.Elapsed-=___x_xx__x_x__xx__x__xx;
			}
		}
		/// <summary>
		/// Indices at or past the line count are ignored.
		/// </summary>
		public void __xxxx_x______x_xx_xxx(int paragraph,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin)
		{
			if(paragraph<_xx_xx__x_x_xx_x___x_xx)
			{
				_xx_xxxx_x________xx_xx?.Invoke(this,new _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______.__xx_x_xxxxxxxxxx_xx___x,paragraph,1,false,true,source,origin));
			}
		}
		/// <summary>
		/// Raised before the insertion core writes the extra lines; the companion method below is
		/// raised after them and also flags the block of the first new line.
		/// </summary>
		void _________x_xx__xx____xx_(int start,int count,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin)
		{
			_x_xxx_x_x__xxx_x__x?.Invoke(this,new _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______._____x_x_x___xxxxx_x____,start,count,true,true,source,origin));
		}
		void _x_x_xx__x__x_xx_xx__xx_(int start,int count,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin)
		{
			__x___xxx__x_x_xxxxxx_x[___xxx__xx_x__x_xx_xx_(start)]._______x_x_x___x___xxx_x=true;
			__x_xxx_x__x_xx_x_x_xxx?.Invoke(this,new _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______._____x_x_x___xxxxx_x____,start,count,true,true,source,origin));
		}
		/// <summary>
		/// Differs from the next method only in the source value. That value decides whether table
		/// handling and the bracketing calls apply.
		/// </summary>
		public __x_xx_x_xx___x__x____xx _x___xxx_x__x_xx__x_x__(__x_xx_x_xx___x__x____xx position,string text,_xxx___xxxx__xx_xx_____ origin,out bool changed,out bool tableCellHandled,bool noTableHandling=false)
		{
			return _x___xxx_x__x_xx__x_x__(position,text,_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x,origin,out changed,out tableCellHandled,false,noTableHandling);
		}
		public __x_xx_x_xx___x__x____xx _____x_xxxxxx__x__xxx_xx(__x_xx_x_xx___x__x____xx position,string text,_xxx___xxxx__xx_xx_____ origin,out bool changed,out bool tableCellHandled,bool noTableHandling=false)
		{
			return _x___xxx_x__x_xx__x_x__(position,text,_x_x____xxx_x_xxxxx___x_.__xx_x_xx_x_xxx_____x_xx,origin,out changed,out tableCellHandled,false,noTableHandling);
		}
		/// <summary>
		/// Calls the core with raw and force set, so the text is not transformed and the position
		/// check is skipped.
		/// </summary>
		public __x_xx_x_xx___x__x____xx __xx_x__x_x________xxxx_(__x_xx_x_xx___x__x____xx position,string text,_xxx___xxxx__xx_xx_____ origin,out bool changed,out bool tableCellHandled)
		{
			return _x_xx__xx_x_x_xxxxx_xx__(position,text,true,true,_x_x____xxx_x_xxxxx___x_._____xxx__xx__xx_____xx,origin,out changed,out tableCellHandled,false);
		}
		/// <summary>
		/// Passes false as the core's raw. Its own noTableHandling becomes the core's force, and
		/// its raw becomes the core's noTableHandling.
		/// </summary>
		internal __x_xx_x_xx___x__x____xx _x___xxx_x__x_xx__x_x__(__x_xx_x_xx___x__x____xx position,string text,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin,out bool changed,out bool tableCellHandled,bool raw=false,bool noTableHandling=false)
		{
			return _x_xx__xx_x_x_xxxxx_xx__(position,text,false,noTableHandling,source,origin,out changed,out tableCellHandled,raw);
		}
		__x_xx_x_xx___x__x____xx _x_xx__xx_x_x_xxxxx_xx__(__x_xx_x_xx___x__x____xx position,string text,bool raw,bool force,_x_x____xxx_x_xxxxx___x_ source,_xxx___xxxx__xx_xx_____ origin,out bool changed,out bool tableCellHandled,bool noTableHandling=false)
		{
			// Recursive calls below re-enter this lock on the same thread, which lock permits.
			lock(_x_x___x__xxx_xxxx_)
			{
				tableCellHandled=false;
				// Empty text, or a position that passes the check while force is off, changes
				// nothing.
				if(text.Length==0||!force&&_x___xxx_____xx______xx_(position,true,false))
				{
					changed=false;
					return position;
				}
				text=text.Replace("\r\n","\n").Replace('\r','\n');
				// At positions passing this check, one particular text is refused and all newlines
				// become spaces, so the insertion stays on one line.
				if(_xxxxxx__xxx_xx__x(position))
				{
					if(text==_xx_xx_xxxx____x__xxx__x("7","¶\u0082q\u0092"))
					{
						changed=false;
						return position;
					}
					text=text.Replace('\n',' ');
				}
				changed=true;
				if(!raw)
				{
					// changed is already true here even if the transformed text ends up equal to
					// the line.
					text=_x_x_xx__xx___xx______xx.____x_x___x_xx___xxx(text);
				}
				int row=position.____xx_x_x_x_x__x_xxx___;
				int column=position._xxxxx_x___x____x____xxx;
				string line=_xx_xxx__x_xx_x_x___x_(row);
				string merged;
				// An empty line takes the text as is; otherwise the text is spliced in at column,
				// which must lie within the line.
				if(string.IsNullOrEmpty(line))
				{
					merged=text;
				}
				else
				{
					merged=line.Substring(0,column)+text+line.Substring(column);
				}
				string[] newLines=merged.Split(new[]{'\n'},StringSplitOptions.None);
				int totalLength;
				int delta;
				if(source==_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x)
				{
					// Table handling applies only to this source, when the text is one of two
					// values, the flag is set and noTableHandling is off.
					if((text==_xx_xx_xxxx____x__xxx__x("Â","")||text==_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_)&&__xx_xx__xx__xx_____x_xx&&!noTableHandling)
					{
						string before;
						string after;
						__x_xx_x_xx___x__x____xx cellStart;
						int columns;
						int ignored;
						if(_xx_x__xx_x_xxxxx__x_xx.__x_xxx___x___xxxx___x__(line,out columns)||_xx_x__xx_x_xxxxx__x_xx.__x_xxx___x___xxxx___x__(merged,out ignored))
						{
							// rowEnd excludes any trailing element, so inserting at the end of the
							// row's content counts as the row end.
							int rowEnd=line.Length;
							_x_xx___x_xx__x_____ trailing=_xx_x__xx_x_xxxxx__x_xx.__x__xxx___x_x_x_x_xx_x_(line,out ignored,out int _);
							if(trailing!=null)
							{
								rowEnd=line.Remove(line.LastIndexOf(trailing.ToString())).Length;
							}
							if(column==rowEnd)
							{
								__x_xx_x_xx___x__x____xx target=position;
								if(trailing!=null)
								{
									target=new __x_xx_x_xx___x__x____xx(row,column+trailing.ToString().Length);
								}
								// Example: a row with 3 columns gives "||".
								string separators=new string('|',columns-1);
								// The recursive call passes true in the overload's last slot. That
								// reaches the core with table handling off, so it cannot recurse
								// again.
								if(line!=separators||!_x_____xxx_xx__x__x__xx(row-1))
								{
									return _x___xxx_x__x_xx__x_x__(target,text+separators,source,origin,out bool _,out bool _,true,false);
								}
								var rowStart=new __x_xx_x_xx___x__x____xx(row,0);
								_xxxx_xx____xxxxxx__x__(rowStart,separators.Length,origin,out bool _);
								return rowStart;
							}
							if(column==0)
							{
								before=null;
								after=null;
								cellStart=__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x;
							}
							else
							{
								// The cell is the span between the pipes around column, narrowed
								// to the nearest occurrences of the constant on either side.
								// Example, assuming the masked copy equals the line: "a|bc|d" at
								// column 3 gives cellBegin 2, cellEnd 4, before "b" and after "c".
								string masked=_xx_x__xx_x_xxxxx__x_xx._x_xxxxxxx_____x____xx_x(line);
								int cellBegin=masked.LastIndexOf('|',column-1);
								int cellEnd=masked.IndexOf('|',column);
								if(cellBegin!=-1&&cellEnd!=-1&&cellBegin<column)
								{
									cellBegin++;
									int breakBefore=masked.LastIndexOf(_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_,column);
									if(breakBefore!=-1)
									{
										breakBefore+=_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_.Length;
									}
									if(breakBefore>cellBegin)
									{
										cellBegin=breakBefore;
									}
									int breakAfter=masked.IndexOf(_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_,column);
									if(breakAfter!=-1&&breakAfter<cellEnd)
									{
										cellEnd=breakAfter;
									}
									before=line.Substring(cellBegin,column-cellBegin);
									after=line.Substring(column,cellEnd-column);
									cellStart=new __x_xx_x_xx___x__x____xx(row,cellBegin);
								}
								else
								{
									before=null;
									after=null;
									cellStart=__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x;
								}
							}
						}
						else
						{
							// Outside a table row, before is the first split line and after is the
							// second. A cell start is set only when the text split the line.
							before=newLines[0];
							after=newLines.Length>1?newLines[1]:null;
							cellStart=newLines.Length>1?new __x_xx_x_xx___x__x____xx(row,0):__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x;
						}
						if(cellStart!=__x_xx_x_xx___x__x____xx._x__xxx____x___x___xxx_x)
						{
							// A nonempty prefix marks the input as handled. If the text before
							// held only that prefix, nothing followed it, and the prefix fails the
							// check, the prefix's start and length are handed off and its start is
							// returned. Otherwise the text is inserted again followed by the
							// prefix, with table handling off in the core.
							string prefix=_xx_x__xx_x_xxxxx__x_xx._x__xx_xx___xxx__x__x(before);
							if(prefix.Length>0)
							{
								tableCellHandled=true;
								if(before.Length==prefix.Length&&after.Length==0&&!_xx_x__xx_x_xxxxx__x_xx._xx_____x_xx_xx_xxx__(prefix))
								{
									_xxxx_xx____xxxxxx__x__(cellStart,prefix.Length,source,origin,out bool _);
									return cellStart;
								}
								return _x___xxx_x__x_xx__x_x__(position,text+prefix,source,origin,out bool _,out bool _,true,false);
							}
						}
					}
				}
				// These two sources are bracketed by a matching call after the refresh below.
				if(source==_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x||source==_x_x____xxx_x_xxxxx___x_.__xx_x_xx_x_xxx_____x_xx)
				{
					__xxxx___x_x_____x____(origin,_xx_xx_xxxx____x__xxx__x("","gÚá47u\u0011Ô)q\u008E\u009E#V"),false);
				}
				__x__x_x_xxxx_xxxxx_xxx();
				// The first split line replaces the current row; extra lines are written between
				// the before and after events.
				___x_x_x__xxx_xxx_____x(row,newLines[0]);
				_xx____x_xxxxx_xx_____x_._xx_xxx_xx____xx__xxxx_(_x__x_xx_____xx__x__x__._xxxxxxxx_x_x___xxxxxxx(position,text.Length,origin),source);
				if(newLines.Length>1)
				{
					_________x_xx__xx____xx_(row+1,newLines.Length-1,source,origin);
					for(int i=1;i<newLines.Length;i++)
					{
						__x___xx___xx_x________(row+i,newLines[i]);
					}
					_x_x_xx__x__x_xx_xx__xx_(row+1,newLines.Length-1,source,origin);
				}
				// Example: "abc" with "X\nY" at column 1 gives "aX" and "Ybc"; the total is 2+3+1
				// = 6, so delta is 3.
				totalLength=0;
				for(int i=0;i<newLines.Length;i++)
				{
					totalLength+=_xx_xxx__x_xx_x_x___x_(row+i).Length;
				}
				totalLength+=newLines.Length-1;
				delta=totalLength-line.Length;
				__xxx__xxxx___xx_x__?.Invoke(this,___x_x__x___x__xx__xx___._x___xx___x_xx__xxxx__x_(position,delta));
				// Each refresh returns the last line of its range, so the loop resumes after it
				// until every new line is covered.
				int next=____xx_x__xx_xx_x__x__xx(row,source,origin)+1;
				while(next<row+newLines.Length)
				{
					next=____xx_x__xx_xx_x__x__xx(next,source,origin)+1;
				}
				_xxxxxx_x_x__xxx_x_x__(source,origin);
				if(source==_x_x____xxx_x_xxxxx___x_._x__x_x____xxxx_x__xxx_x||source==_x_x____xxx_x_xxxxx___x_.__xx_x_xx_x_xxx_____x_xx)
				{
					_xxx_x____x___xx___x__x_(origin,_xx_xx_xxxx____x__xxx__x("","aAl\u0003ê\u009AÜtñÊ"));
				}
				// Lengths are measured again after the refresh calls, so the second notification
				// and the returned position use the lines as they stand now.
				totalLength=0;
				for(int i=0;i<newLines.Length;i++)
				{
					totalLength+=_xx_xxx__x_xx_x_x___x_(row+i).Length;
				}
				totalLength+=newLines.Length-1;
				delta=totalLength-line.Length;
				_x_x_x_x__xxxx_xx_xx_x__(___x_x__x___x__xx__xx___._x___xx___x_xx__xxxx__x_(position,delta));
				// Continuing the example, (row,1) advanced by 3 lands at (row+1,1), just after Y.
				return __xxx__x_xxx__x_____x__(position,delta,true);
			}
		}
		/// <summary>
		/// Moves a position by a character offset, counting each line break as one character and
		/// measuring expanded lines when expand is set. Forward moves past the last line stop at
		/// its end; backward moves past the start return the field value.
		/// </summary>
		public __x_xx_x_xx___x__x____xx __xxx__x_xxx__x_____x__(__x_xx_x_xx___x__x____xx position,int offset,bool expand=true)
		{
			if(offset==0)
			{
				return position;
			}
			int row=position.____xx_x_x_x_x__x_xxx___;
			int column=position._xxxxx_x___x____x____xxx;
			int remaining=offset;
			if(offset>0)
			{
				string lineText;
				do
				{
					lineText=expand?_xxx__xx_x____x_xxx_xxx(_xx_xxx__x_xx_x_x___x_(row),row):_xx_xxx__x_xx_x_x___x_(row);
					int available=lineText.Length-column;
					if(available>=remaining)
					{
						return new __x_xx_x_xx___x__x____xx(row,column+remaining);
					}
					// Consumes the rest of the line plus its line break.
					remaining-=available+1;
					row++;
					column=0;
				}
				while(row<_xx_xx__x_x_xx_x___x_xx);
				// The lines ran out, so the position is clamped to the end of the last line
				// measured.
				return new __x_xx_x_xx___x__x____xx(row-1,lineText.Length);
			}
			remaining=-remaining;
			while(true)
			{
				if(column>=remaining)
				{
					return new __x_xx_x_xx___x__x____xx(row,column-remaining);
				}
				// Example: moving back 3 from (2,1), when row 1 has length 4, leaves 1 after
				// consuming 2, giving (1,3).
				remaining-=column+1;
				row--;
				if(row<0)
				{
					return ___x___x_xx_xxxx_x_x___x;
				}
				column=(expand?_xxx__xx_x____x_xxx_xxx(_xx_xxx__x_xx_x_x___x_(row),row):_xx_xxx__x_xx_x_x___x_(row)).Length;
			}
		}
		/// <summary>
		/// Text equal to the field is replaced by the value computed for the paragraph's block; any
		/// other text is returned unchanged.
		/// </summary>
		public string _xxx__xx_x____x_xxx_xxx(string text,int paragraph)
		{
			if(text==___x_x__xx_xx____x_x_x_)
			{
				return _____xxxxxx__x_x_x__x__(___xxx__xx_x__x_xx_xx_(paragraph),paragraph);
			}
			return text;
		}
	}
}
