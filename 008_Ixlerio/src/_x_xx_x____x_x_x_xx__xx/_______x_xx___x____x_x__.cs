/*
 * Reads and edits text tables stored as numbered lines: it flattens a selected block of cells into
 * one delimited string, turns row, column and cell operations into calls on a table object,
 * rewrites a table's alignment marker, and closes blank lines inside a table while padding short
 * rows. Most edits find a table range from a line number, then pass a callback to a static helper
 * on the table type, which gives that callback a table object to act on. Direct text edits sit
 * between a start call and a closing call that takes a fixed string, so each group of changes is
 * bracketed by one pair. The gap check fills the table-line and gap-line lists, and the
 * gap-closing method uses those lists.
 */
using Ixlerio._xxxx_x___x__x_x_x__xx;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx;
using Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_;
using Ixlerio._xxxxx___x__xx_xx___xxx_;
using Ixlerio._xx_xxxx_x_____xxx__x__;
using Ixlerio._x_xxxx___xx_xx_xx_xxxx.__x_x__x___xxxxx___xx;
using Ixlerio.___xx___xx_xx_x_x____.____xx_xx_x__x_xx_x_x_;
using Ixlerio._x_xx___x_x__x_x_x___x;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio._x___xx_x___x____x___;
using WelreLio._xxx____x__xxx_xxx____;
using SkiaSharp;
namespace Ixlerio._x_xx_x____x_x_x_xx__xx
{
    public partial class _______x_xx___x____x_x__:IIxlerioSheet,IDisposable
    {
    #region Other Methods
        /// <summary>
        /// Calls the first method with false. If the property below is true, the style call is
        /// passed as a callback to the routing method, where it runs on the organizer it receives,
        /// against that organizer's own field. Otherwise the same call runs once against this
        /// sheet's range. The arguments are the same on both paths: Normal, Default, two zeros, two
        /// empty strings and two empty colors.
        /// </summary>
        public void _x__xx_x_x_xxx___xx_x___()
        {
            _xx_xxx____xx_x__xx__xx_(false);
            if(_xx___x__xx_xxxx_x_xx__x)
            {
                __x___xx_x_x___xxxx_xx__(null,(organizer,state)=>
                {
                    organizer.______x_x__x_x_x_xx_x_.__xx_xx___xxxx___xxx____(organizer.___xxxx_x_x___x___xx,___xxx_xx_xxxxxx__x_xxx.____x__x_x___xx__x_x_x_,__x__xxxxx___x___xxx_xx_.Normal,_xxx_xx_xxxx_xxx_xxxx_x.Default, 0,0,"","",SKColor.Empty,SKColor.Empty);
                });
            }
            else
            {
                ___xxx__xxx__xx______xxx.______x_x__x_x_x_xx_x_.__xx_xx___xxxx___xxx____(__xx_xxxx______xx______x,___xxx_xx_xxxxxx__x_xxx.____x__x_x___xx__x_x_x_,__x__xxxxx___x___xxx_xx_.Normal,_xxx_xx_xxxx_xxx_xxxx_x.Default, 0,0,"","",SKColor.Empty,SKColor.Empty);
            }
        }
    #endregion
    #region Public Properties
        /// <summary>
        /// Computed on every read by a static check over the start and end of the range the other
        /// methods use; the method above branches on it.
        /// </summary>
        public bool _xx___x__xx_xxxx_x_xx__x { get { return ___xxx_x_x_xxx_xx_x___.__x_x__x_____xxxxx___xx(__xx_xxxx______xx______x.___xxxxxx___x___xx__x_x_,__xx_xxxx______xx______x.__x_x_xxx_x_xxx__x_x_); }}
    #endregion
    #region Other Methods
        /// <summary>
        /// Flattens the selected cells into one string: a fixed prefix, then each cell's text
        /// followed by "&gt;", with a separator between rows.
        /// </summary>
        internal string ___xxx_x_xx_xxx_xx_xx_x()
        {
            StringBuilder builder=new StringBuilder();
            builder.Append("_Yò\u009DÏïW");
            // The table object is built from the line where the range starts, together with the
            // table range found for that line.
            Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_ table=new Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_(__xx_xxxx______xx______x.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__,___xxx__xxx__xx______xxx,_x_____xx__x_xx_x__xx_xx(__xx_xxxx______xx______x.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__),false);
            int startColumn;
            int startRow;
            int endColumn;
            int endRow;
            // Bounds come back as out values; the loop below treats columns as one-based and uses
            // rows as they are.
            ___xxx__xxx__xx______xxx._xx_x__x__x____xxx__x_(__xx_xxxx______xx______x.___xxxxxx___x___xx__x_x_,__xx_xxxx______xx______x.__x_x_xxx_x_xxx__x_x_,out startColumn,out startRow,out endColumn,out endRow);
            for(int row=startRow;row<=endRow;row++)
            {
                if(row!=startRow)
                {
                    // The separator goes only between rows, so no separator comes before the first
                    // row or after the last.
                    builder.Append("▓");
                }
                // Converts one-based columns to zero-based indexes: startColumn 2 and endColumn 3
                // visit indexes 1 and 2, so two rows give prefix, "a>b>", separator, "c>d>".
                for(int column=startColumn-1;column<endColumn;column++)
                {
                    builder.Append(table._x_xx_xx_x___xx___x__x_x(column, row) + ">");
                }
            }
            return(builder.ToString());
        }
        /// <summary>
        /// Moves the column at the given index by a signed offset in the table on the position's
        /// line; ApplyOperation calls the same table method with -1 and 1.
        /// </summary>
        internal void __xxx___xx_xx_x_x__x___(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position,int column,int offset)
        {
            Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_._xx_xxx__xxx_x__xxx_xx_(___xxx__xxx__xx______xxx,_x_xxxx_x__x_x__x_____x_,position.___xxxxxxxx__xx__xx__x__,(table)=>
            {
                table._xxx_xxx__xx____x_xx_xx(column,offset);
            });
        }
        /// <summary>
        /// Row counterpart of the method above, passing a row index and a signed offset.
        /// </summary>
        internal void _xx______xxxxxxxx_x___x(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position,int row,int offset)
        {
            Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_._xx_xxx__xxx_x__xxx_xx_(___xxx__xxx__xx______xxx,_x_xxxx_x__x_x__x_____x_,position.___xxxxxxxx__xx__xx__x__,(table)=>
            {
                table.__x_x_xxx__xxx_x_x___x_x(row,offset);
            });
        }
        /// <summary>
        /// Runs one operation on the table at or just above the position. Alignment changes edit
        /// the marker text directly. Every other operation builds a list of cells and calls
        /// ApplyOperation on each one inside the table callback.
        /// </summary>
        internal void _______x____x_x__x____(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position,__xx_x__x___xx_xx_x_x___ operation,object argument=null)
        {
            _xx___xxxx_x_xx__x__x__x tableRange=_x_xxxx_x__x_x__x_____x_.___xx__xxxx__x_xx____xx_(position.___xxxxxxxx__xx__xx__x__);
            // If no table range starts from the position's line, the previous line is tried. This
            // covers a position one line below a range's lookup point.
            if(tableRange==null)
            {
                tableRange=_x_xxxx_x__x_x__x_____x_.___xx__xxxx__x_xx____xx_(position.___xxxxxxxx__xx__xx__x__-1);
                if(tableRange==null)
                {
                    // The exception message includes the position that matched no table.
                    throw new InvalidOperationException("\\6Änkð:â\\"+string.Format("{0}",position));
                }
            }
            // Alignment is handled here by rewriting text instead of through the table object. The
            // argument must be a boxed alignment value, or the cast throws.
            if(operation==__xx_x__x___xx_xx_x_x___._x_x__xxx___x_x_xxx_____)
            {
                _xxx_xx_xxxx_xxx_xxxx_x newAlignment=(_xxx_xx_xxxx_xxx_xxxx_x)argument;
                _xxx_xx_xxxx_xxx_xxxx_x oldAlignment;
                string content;
                // The current alignment is parsed from the text of the table's first line; the
                // content it outputs is not used here.
                oldAlignment=Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(tableRange._x_xx___xx_____x____xx),out content);
                string oldMarker=Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(oldAlignment);
                string newMarker=Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__x_xx__xx_xx__xxx_x(newAlignment);
                // Nothing is edited when the old and new alignments map to the same marker string.
                if(!string.Equals(oldMarker,newMarker))
                {
                    __xx_x__xx_xxx_x__xxx.____xxx________x___xxxxx(__xx_xxxx______xx______x,"",false);
                    Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ start=new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(tableRange._x_xx___xx_____x____xx,0);
                    bool changed;
                    // Left and Default have no marker in the text, so there is nothing to remove
                    // for them. For other alignments, the old marker's length is removed from the
                    // start of the first line.
                    if(oldAlignment!=_xxx_xx_xxxx_xxx_xxxx_x.Left&&oldAlignment!=_xxx_xx_xxxx_xxx_xxxx_x.Default)
                    {
                        __xx_x__xx_xxx_x__xxx._xxxx_x____x_x_xxxx__xx_(start,oldMarker.Length,__xx_xxxx______xx______x,out changed);
                    }
                    // The new marker is inserted at column 0 only for alignments that have one.
                    // Switching to Left or Default therefore only removes text.
                    if(newAlignment!=_xxx_xx_xxxx_xxx_xxxx_x.Left&&newAlignment!=_xxx_xx_xxxx_xxx_xxxx_x.Default)
                    {
                        bool inserted;
                        __xx_x__xx_xxx_x__xxx._x___x_x____x____x_xx___(start,newMarker,__xx_xxxx______xx______x,out changed,out inserted);
                    }
                    __xx_x__xx_xxx_x__xxx._xx_x_x__x_x__x___x__xx(__xx_xxxx______xx______x,"\t+?\u0002\u001D\u001B\u0013)åéþüãÈÃØÝ\u00AD®");
                }
                // Returns here, so the alignment operation never reaches the cell list or
                // ApplyOperation.
                return;
            }
            List<Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx> cells=new List<Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx>();
            // Only these four operations act on the whole selection; all others act on the single
            // cell at the position.
            if(operation==__xx_x__x___xx_xx_x_x___.__xxxxxx_x_xx___xx___x_ ||operation==__xx_x__x___xx_xx_x_x___.___x_x_xxxxxx__xxx_x__ ||operation==__xx_x__x___xx_xx_x_x___._x___x_x__x_xxxxxx_xx_x ||operation==__xx_x__x___xx_xx_x_x___.__x_x__xxxx_xxxx__x_xxx)
            {
                int startColumn;
                int startRow;
                int endColumn;
                int endRow;
                ___xxx__xxx__xx______xxx._xx_x__x__x____xxx__x_(___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_,___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_,out startColumn,out startRow,out endColumn,out endRow);
                // A start column of -1 means there is no cell block selected, so only the cell
                // under the position is used.
                if(startColumn==-1)
                {
                    cells.Add(GetCell(position,tableRange));
                }
                else
                {
                    for(int row=startRow;row<=endRow;row++)
                    { for(int column=startColumn;column<=endColumn;column++)
                        {
                            int columnIndex;
                            columnIndex=column-1;
                            // Selection columns are one-based, so they are shifted to zero-based.
                            // Each cell records the line number where the selection starts, not
                            // the table range's first line.
                            Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx cell=new Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx(columnIndex,row,___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__);
                            cells.Add(cell);
                        }
                    }
                }
            }
            else
            {
                cells.Add(GetCell(position,tableRange));
            }
            // The cell list is applied inside the callback for the table that begins at the
            // range's first line.
            Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_._xx_xxx__xxx_x__xxx_xx_(___xxx__xxx__xx______xxx,_x_xxxx_x__x_x__x_____x_,tableRange._x_xx___xx_____x____xx,(table)=>
            {
                if(operation==__xx_x__x___xx_xx_x_x___.__xxxxxx_x_xx___xx___x_)
                {
                    // Cells are sorted from the highest column down. If an operation shifts the
                    // indexes above the one it touches, a cell handled earlier cannot change the
                    // index of a cell handled later.
                    cells=cells.OrderByDescending(cell=>cell.__xxxxx___xxxxxx_xxx_x_).ToList();
                }
                if(operation==__xx_x__x___xx_xx_x_x___._x___x_x__x_xxxxxx_xx_x)
                {
                    // The same ordering applies here to rows, from the highest row down.
                    cells=cells.OrderByDescending(cell=>cell._xxx___xxx_x__xx_xx_xxx_).ToList();
                }
                foreach(Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx cell in cells)
                {
                    ApplyOperation(operation,table,cell.__xxxxx___xxxxxx_xxx_x_,cell._xxx___xxx_x__xx_xx_xxx_,argument);
                }
            });
        }
        /// <summary>
        /// Maps each operation to one table call. Paired operations differ only by index or sign:
        /// before and after use the same method with column or column+1 and a flag, and moves pass
        /// -1 or 1.
        /// </summary>
        private void ApplyOperation(__xx_x__x___xx_xx_x_x___ operation,Ixlerio._xxxxx_____x_x_x_xx_____._xxx_xx___x_x_xx__xx__x_ table,int column,int row,object argument)
        {
            switch(operation)
            {
                case __xx_x__x___xx_xx_x_x___.__x__xx_____xx_x_xxxxx:table.___xx_xxx_xx____x__x___x(column,false);break;
                case __xx_x__x___xx_xx_x_x___._x_x_x__xxxxx_xx_xxxx__:table.___xx_xxx_xx____x__x___x(column+1,true);break;
                case __xx_x__x___xx_xx_x_x___._xxx_x_x___xxx_x_x_xx:table.___xx_x___x__x_xxxxx_x_x(column);break;
                case __xx_x__x___xx_xx_x_x___._x___x_xxxxx__xxxx__x_xx:table._____x_x__x_xxx_xxxxxx(row,false);break;
                case __xx_x__x___xx_xx_x_x___.__x_x_xx__x___x_xx__x_x:table._____x_x__x_xxx_xxxxxx(row+1,true);break;
                case __xx_x__x___xx_xx_x_x___.____xxx_xx__x__x___x_xx_:table._xx___x__xx_____x_x__x_(row);break;
                case __xx_x__x___xx_xx_x_x___._xxx___xxx_xx_x_____x:table._xxx_xxx__xx____x_xx_xx(column,-1);break;
                case __xx_x__x___xx_xx_x_x___._x_x_x______xx_____x_x:table._xxx_xxx__xx____x_xx_xx(column,1);break;
                case __xx_x__x___xx_xx_x_x___._x_xxxxxx____xx_____x___:table.__x_x_xxx__xxx_x_x___x_x(row,-1);break;
                case __xx_x__x___xx_xx_x_x___._x__xxxx___xxx__xx___xxx:table.__x_x_xxx__xxx_x_x___x_x(row,1);break;
                case __xx_x__x___xx_xx_x_x___.___x_x_xxxxxx__xxx_x__:table.___xxxx____xx_x_xx__x___(column,row);break;
                case __xx_x__x___xx_xx_x_x___.__xxxxxx_x_xx___xx___x_:table._xxx_xxx_xxx_xx__x_x__x_(column,row);break;
                case __xx_x__x___xx_xx_x_x___.__x_x__xxxx_xxxx__x_xxx:table._x_x_xx_xx__x_xxxx_x_x__(column,row);break;
                case __xx_x__x___xx_xx_x_x___._x___x_x__x_xxxxxx_xx_x:table._x_x_xxxxxx__xxx_xx__x__(column,row);break;
                // The argument must be a boxed alignment value. A null or a value of another type
                // makes the unboxing cast throw.
                case __xx_x__x___xx_xx_x_x___.__x_________xxxx_xxx_xx:table.__x_x___xxx_xx_xx___x_(column,((_xxx_xx_xxxx_xxx_xxxx_x)argument));break;
                case __xx_x__x___xx_xx_x_x___.__xxx_x_xx_xxxxxx____x_:table._x_x_x___x_x_xxxx_x_x(row,(_xxx_xx_xxxx_xxx_xxxx_x)argument);break;
                // This operation throws with the operation's name. Operations with no case,
                // including the alignment one handled earlier, pass through the switch with no
                // effect.
                case __xx_x__x___xx_xx_x_x___._x____x__xxxxx_xxxxxxx__:throw new Exception("6\u0004\u0010\u001A\u0013ã\u00ADàô\u0082ÌÈÒÝ°¸¶ú\u0095\u0089\u008D\u009A\u0098%iwsU\u0008LYP)*<=@JN!\u001DáæôÝûÏÙ÷Ô¯¤±¹ºßÌ"+string.Format("{0}",operation));
            }
        }
        /// <summary>
        /// Finds the zero-based cell under a position within the given range, with fallbacks for
        /// when the range cannot resolve the column or row.
        /// </summary>
        private Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx GetCell(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position, _xx___xxxx_x_xx__x__x__x tableRange)
        {
            int  column= tableRange.____xx____xx__x_x_____(position);
            if(column==-1)
            {
                // An unresolved column becomes 1, which is index 0 after the decrement below.
                column=1;
            }
            column--;
            int row= tableRange._xxxxx___x_x_xx___x__x(position);
            if(row==-1)
            {
                row= tableRange._xxx_x__xxx_xxx_xxx_____- tableRange._x_xx___xx_____x____xx+1;
            }
            return new Ixlerio._xxxxx_____x_x_x_xx_____.__x__xxx_xx_x__x______xx(column,row, tableRange._x_xx___xx_____x____xx);
        }
        /// <summary>
        /// Appends "x" to the end of the position's line and "¦" to the end of the next line, as
        /// one bracketed edit. Each line's length is read before its own insertion.
        /// </summary>
        public void _xxx_x_x_____xx_x___xx__(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            __xx_x__xx_xxx_x__xxx.____xxx________x___xxxxx(__xx_xxxx______xx______x,"Þä÷ËÝäÖÜ©©",false);
            string firstLine=__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__);
            string secondLine;
            bool changed;
            bool inserted;
            __xx_x__xx_xxx_x__xxx._x___x_x____x____x_xx___(new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(position.___xxxxxxxx__xx__xx__x__,firstLine.Length),"x",__xx_xxxx______xx______x,out changed,out inserted,false);
            secondLine=__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__+1);
            __xx_x__xx_xxx_x__xxx._x___x_x____x____x_xx___(new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(position.___xxxxxxxx__xx__xx__x__+1,secondLine.Length),"¦",__xx_xxxx______xx______x,out inserted,out changed,false);
            __xx_x__xx_xxx_x__xxx._xx_x_x__x_x__x___x__xx(__xx_xxxx______xx______x,"ð\tþÍè\u0017X\u008Eä");
        }
        /// <summary>
        /// Reports whether every line between a table's lines that isn't itself a table line is
        /// blank. The lists come back even when the result is false.
        /// </summary>
        public bool __xx_xxx__x__xxx__x_____(out List<int> tableLines,out List<int> gapLines)
        {
            gapLines=new List<int>();
            tableLines=new List<int>();
            bool found=false;
            if(__xx_xxxx______xx______x._x__xxxx____xxxx_xxx_ )
            {
                __xx_x__xx_xxx_x__xxx.__xxx_x__xx_xxxx__xxxx(__xx_xxxx______xx______x.___xxxxxx___x___xx__x_x_,__xx_xxxx______xx______x.__x_x_xxx_x_xxx__x_x_,out tableLines);
                // Two or fewer table lines always give false, and gapLines is then empty.
                if(tableLines.Count>2)
                {
                    for(int line=tableLines.Min();line<tableLines.Max();line++)
                    {
                        string text=__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(line);
                        if(!tableLines.Contains(line))
                        {
                            if(text==string.Empty||string.IsNullOrWhiteSpace(text))
                            {
                                gapLines.Add(line);
                                found=true;
                            }
                            else
                            {
                                // A non-blank line that is not a table line stops the scan with
                                // false. Blank lines collected before it stay in gapLines.
                                found=false;
                                break;
                            }
                        }
                    }
                }
            }
            return found;
        }
        /// <summary>
        /// Joins a table split by blank lines: it pads short rows with '|' up to the widest row's
        /// column count, rewrites the table lines after the first from their parsed content, then
        /// deletes the blank lines. All of this runs as one bracketed edit.
        /// </summary>
        public void _xxxx_xx_x______x_x_x_x_()
        {
            List<int> tableLines;
            List<int> gapLines;
            if(__xx_xxx__x__xxx__x_____(out tableLines,out gapLines))
            {int columnCount=0;int firstLine= ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__;int lastLine= ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___xxxxxxxx__xx__xx__x__;int firstTableLine=-1;int lastTableLine=-1;
                // Scanning forward from the selection start, the first line that passes the check
                // supplies the first line of its table range.
                for(int line=firstLine;line<=lastLine;line++)
                {if( __xx_x__xx_xxx_x__xxx._xxx_x__x__x______x_xx_ (line))
                    {
                        firstTableLine=  _x_____xx__x_xx_x__xx_xx(line)._x_xx___xx_____x____xx;
                        break;
                    }
                }
                // Scanning backward from the selection end, the last line that passes the check
                // supplies the last line of its table range.
                for(int line=lastLine;line>=firstLine;line--)
                {if( __xx_x__xx_xxx_x__xxx._xxx_x__x__x______x_xx_ (line))
                    {
                        lastTableLine=  _x_____xx__x_xx_x__xx_xx(line)._xxx_x__xxx_xxx_xxx_____;
                        break;
                    }
                }
                foreach(int tableLine in tableLines)
                {
                    // The target width is the largest column count among the table ranges of all
                    // table lines.
                    columnCount=Math.Max(  _x_____xx__x_xx_x__xx_xx(tableLine).___xx____x_xx_x_x_xx,columnCount);
                }
                __xx_x__xx_xxx_x__xxx.____xxx________x___xxxxx(__xx_xxxx______xx______x,"",false);
                {
                    bool changed;
                    int padLine;
                    for(padLine=firstTableLine;padLine<=lastTableLine;padLine++)
                    {
                        // The number of pieces the line splits into, less one, is used as that
                        // line's cell count.
                        string lineText=__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(padLine);int cellCount=Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x_____x_xx__xxxx_xxxx_(lineText,false).Length-1;if(columnCount>cellCount)
                        {
                            // Missing cells are added by replacing an empty range at the line's
                            // end; a column count of 4 and a cell count of 2 append "||".
                            int missing=columnCount-cellCount;_valleren_xxxxx(new string('|',missing),new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(padLine,lineText.Length),new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(padLine,lineText.Length),out changed,false);
                        }
                    }
                    foreach(int tableLine in tableLines)
                    {
                        // Each table line below the topmost is parsed into an alignment and its
                        // content.
                        string tableText=__xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(tableLine); _xxx_xx_xxxx_xxx_xxxx_x alignment;string content;alignment=Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x___xxx_x___xxxx_x_x__(tableText,out content);if( tableLine!=tableLines.Min() )
                        {if(alignment!= _xxx_xx_xxxx_xxx_xxxx_x.Default ||alignment!= _xxx_xx_xxxx_xxx_xxxx_x.Left)
                            {
                                _valleren_xxxxx(content,new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(tableLine,0),new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(tableLine,tableText.Length),out changed,false);
                            }
                        }
                    }int removed=0;foreach(int gapLine in gapLines)
                    {int target=gapLine-removed;
                                            _valleren_xxxxx("",new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(target,0),new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(target+1,0),out changed,false);
                                            removed++;
                                        }
                    // Closes the group that the start call opened before the padding.
                    __xx_x__xx_xxx_x__xxx._xx_x_x__x_x__x___x__xx(__xx_xxxx______xx______x,"\u001C=-\u0001\u0008 \u001Aàåõä×ËÿÖÖ¤«»¿²\u008A");
                }
            }
        }
    #endregion
    }
}
