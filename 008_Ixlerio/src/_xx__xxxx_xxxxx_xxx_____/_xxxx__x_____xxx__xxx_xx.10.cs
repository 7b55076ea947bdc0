/*
 * Applies table edits to a markdown-style text sheet: a command aimed at a position either
 * rewrites the alignment prefix on the table's first line or runs a per-cell editor call over the
 * selected cells or the cell under the position. It can also merge tables whose selected rows are
 * separated only by blank lines, append text to two adjacent lines, place the caret, and test
 * positions for word or whitespace boundaries. Multi-step text changes are wrapped in OpenGroup
 * and CloseGroup on the same document object so they form one grouped change. Cell commands run
 * inside a callback handed to a static helper together with the table's start line, and each cell
 * is then routed through the command switch.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using Ixlerio._x__xx__xx__x_x___xx_x_x._x___xx_________xxx____;
using Ixlerio._x__xx__xx__x_x___xx_x_x.____x___x_x_x__x_xxx__;
using Ixlerio._x__xx__xx__x_x___xx_x_x._xxxxxxx__xx_x_xx___x_;
using Ixlerio.Yaml;
using RuO;
using RuO.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Web;
using WelreLio;
using WelreLio.SkiaCommon;
using WelreLio.SkiaCommon.Shapes;
using static Ixlerio._x__xx__xx__x_x___xx_x_x.__xx___xxxxx__xxx____x.___x__xx_x_x___x_x________;

#nullable enable

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____{
    /// <summary>
	/// サブシート編集機能
	/// </summary>
	public partial class _xxxx__x_____xxx__xxx_xx: IIxlerioSheet,IDisposable
	{
        internal void __x__x__xx_x_xxxx_xxx(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ __x_xxx________x__xx____, __x_x_xxxxxxxx_xxxxxx___ _xxx_x____x_xxxxxxxx____, object _xx___xx__xx___x_xxx_xxx = null)
        {
            // The table is looked up on the position's line first and then on the line above; if
            // neither line yields a table, the method throws and makes no change.
            var table = __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(__x_xxx________x__xx____.Line);
            if (table == null)
            {
                table = __xx__x_xxxxx__x__xx__.__x_xxx_x_x____xx_____x(__x_xxx________x__xx____.Line - 1);
                if (table == null) 
                {
                    throw new InvalidOperationException(_________xx_x_x__x__x__x("Ia5hBH]]\u001F \"!5\u0006I\u0011\u0003^", "à\r\u0090\u0088?¬Qé") + $"{__x_xxx________x__xx____}");
                }

            }


            // For this command the extra argument, null by default, is cast to an alignment value,
            // so callers must pass one here.
            if (_xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___.___x_x_xxx__xxx_x__x_xx)
            {
                var newStyle = (_xx_xxxx__x___x_xx_x_x_x)_xx___xx__xx___x_xxx_xxx;
                // The current style is parsed from the table's first line, and both styles are
                // turned into prefixes so they can be compared as text.
                var oldStyle = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.ParseAlignment(___x_xxx___xxx_x_x___x__.GetLineText(table.StartLine), out _);

                var oldPrefix = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetAlignmentPrefix(oldStyle);

                var newPrefix = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetAlignmentPrefix(newStyle);
                // When both prefixes are equal the method returns without opening a group, so no
                // change is recorded.
                if (!string.Equals(oldPrefix, newPrefix))
                {
                    ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("õÏÛ¦¹§¿µ\u0089\u008D\u009A\u0098Fc~w@FK", "À0Ûã\u0012Ûª\u008Aå¼ð"), false);
				    var start = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(
                        table.StartLine,
                        0);

                    // Text is deleted only for old styles other than None and Default, and exactly
                    // oldPrefix.Length characters are removed from column 0.
                    if (oldStyle != _xx_xxxx__x___x_xx_x_x_x.None && oldStyle != _xx_xxxx__x___x_xx_x_x_x.Default)
                    {
                        ___x_xxx___xxx_x_x___x__.DeleteText(start, oldPrefix.Length, __x__xxx_________x__x_xx, out var removed);
                    }

                    // The new prefix is written at column 0 of the first line unless the new style
                    // is Left or Default. For those two styles the line is left with only the
                    // deletion above.
                    if (newStyle != _xx_xxxx__x___x_xx_x_x_x.Left && newStyle != _xx_xxxx__x___x_xx_x_x_x.Default)
                    {
                        ___x_xxx___xxx_x_x___x__.ReplaceText(start, newPrefix, __x__xxx_________x__x_xx, out var inserted, out var moved, false);
                    }

                    ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("pD&)$,:2\u000C\u0016\u0017çÊÿúóÄÂ×", "\"%\u0088e¾É"));
                    


                }

                // Both alignment paths return here, so the cell-list logic below never runs for
                // this command.
                return;
            }
         
            
                

            var cells = new List<Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx>();
            // For these four commands a selection may cover several cells; every other command
            // works only on the cell under the position.
            if (_xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___._xx_______x_x_x__xxxx_
                    || _xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___.___xxx_x_x_xxx_xxxxx_xx_
                    || _xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___._x_x_xxx__xx__x___x___
                    || _xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___.__x_x_xx__xx___x_x__xx_
                    )
            {
                // The selection start and end are converted into cell bounds; a left bound of -1
                // means the selection gives no cell rectangle, so the single cell under the
                // position is used instead.
                __xx_xx___xx_x__xx__x_x_.__x_xx__xx__x__x___xxx_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, out var left, out var top, out var right, out var bottom);
                if (left == -1)
                {
                    cells.Add(
                    __xxxxxx__x__x_x__x_xx__(
                        __x_xxx________x__xx____,
                       table));
                }
                else

                {
                    for (int y = top; y <= bottom; y++)
                    { 
                        for (int x = left;x<=right;x++)
                        {
                            // Bounds are one-based for columns and converted to zero-based here,
                            // matching the decrement in the single-cell builder. For example, left
                            // 2, right 3, top 1 and bottom 2 give the cells (1,1), (2,1), (1,2)
                            // and (2,2), added row by row. Each is tagged with the selection
                            // start's line, not the table's start line.
                            int column = x - 1;
                            Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx cell;
                             cell= new Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx(
                                column,
                                y,
                                __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line);

                            cells.Add(cell);
                        }
                    
                    }

                    
                }
            }
            else
            {
                cells.Add(
               __xxxxxx__x__x_x__x_xx__(
                   __x_xxx________x__xx____,
                  table));


            }
            
           
            // The cell list is captured by the callback, so the reordering below replaces the list
            // the loop then walks.
            Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx._xxxxx_x_xx___xx____x_(__xx_xx___xx_x__xx__x_x_, __xx__x_xxxxx__x__xx__, table.StartLine, 
                editor =>
                {

                    // For this command cells are sorted by their first coordinate from highest to
                    // lowest. In the example above, the two cells with value 2 are handled before
                    // the two with value 1.
                    if (_xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___._xx_______x_x_x__xxxx_)
                    {
                        cells = cells.OrderByDescending(
                            c=>c._xx__x_xx_xx__xxxx__xx_).ToList();
                    }


                  
                    // For this command the sort uses the second coordinate instead, again from
                    // highest to lowest.
                    if (_xxx_x____x_xxxxxxxx____ == __x_x_xxxxxxxx_xxxxxx___._x_x_xxx__xx__x___x___)
                    {
                        cells = cells.OrderByDescending(
                            c => c._xxxxx______xxxxx_x_x_x).ToList();

                    }
                   


                    // Each cell is passed to the switch separately along with the same command and
                    // extra argument, so the editor is called once per cell.
                    foreach (Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx target in cells)
                    {
                        _x___xx__x_xx__xxxxx___x(_xxx_x____x_xxxxxxxx____, editor, 
                        	target._xx__x_xx_xx__xxxx__xx_, 
                            target._xxxxx______xxxxx_x_x_x, 
                            _xx___xx__xx___x_xxx_xxx);
                    }
                 });
        }
        

        
        /// <summary>
        /// Maps a command to a single editor call. The first int is the cell's first coordinate and
        /// the second int is its second coordinate. The "after" variants pass the coordinate plus
        /// one with true, while the paired variants pass it unchanged with false. The move-style
        /// pairs pass -1 or 1 as a direction. Two cases cast the extra argument to an alignment
        /// value, so it must hold one for those commands.
        /// </summary>
        private void _x___xx__x_xx__xxxxx___x(__x_x_xxxxxxxx_xxxxxx___ _xx_x___xx_x____xx___x_x, Ixlerio._x__xx__xx__x_x___xx_x_x.______x_x_x_xxxxx__xxxxx __xx___x__xx__xxxxx__xxx,
    int  _________x_xxxxx_xx_xx,
    int ___xx__x___x____x___x_
    , object _xx______x__x__x_x___x) {

            switch (_xx_x___xx_x____xx___x_x)
            {
                case __x_x_xxxxxxxx_xxxxxx___._x_x_x_x_x_xx_xx_xx_x__x:
                    __xx___x__xx__xxxxx__xxx.__xx____x______x_xxxxx__(_________x_xxxxx_xx_xx, false); break;
                case __x_x_xxxxxxxx_xxxxxx___._xxxx_x__xxxx_xxx_x__x_x:
                    __xx___x__xx__xxxxx__xxx.__xx____x______x_xxxxx__(_________x_xxxxx_xx_xx +1, true); break;
                case __x_x_xxxxxxxx_xxxxxx___.___xx_x_xxxx_xx_xx____:
                    __xx___x__xx__xxxxx__xxx.__x__x____xx_____x__x(_________x_xxxxx_xx_xx); break;
                case __x_x_xxxxxxxx_xxxxxx___._xxx______xx__x_x__xx_x_:
                    __xx___x__xx__xxxxx__xxx.__xx___x__x_xxxx___x_xx_(___xx__x___x____x___x_ , false); break;
                case __x_x_xxxxxxxx_xxxxxx___.___x_______x_x_____:
                    __xx___x__xx__xxxxx__xxx.__xx___x__x_xxxx___x_xx_(___xx__x___x____x___x_ + 1, true); break;
                case __x_x_xxxxxxxx_xxxxxx___._x_xxxxx__x_xxx____:
                    __xx___x__xx__xxxxx__xxx._xx__xx_xx_x__x__xxx__x(___xx__x___x____x___x_); break;
                case __x_x_xxxxxxxx_xxxxxx___._xx_x____x_x_____x_xx_x_:
                    __xx___x__xx__xxxxx__xxx._x_x___xx_xx___xxxxxx_x(_________x_xxxxx_xx_xx , -1); break;
                case __x_x_xxxxxxxx_xxxxxx___._xxxxx__x_xxxxxx_____xx:
                    __xx___x__xx__xxxxx__xxx._x_x___xx_xx___xxxxxx_x(_________x_xxxxx_xx_xx , 1); break;
                case __x_x_xxxxxxxx_xxxxxx___._x__xxx_x__x__x__xx__:
                    __xx___x__xx__xxxxx__xxx._x_x_xxx____x_xx_xx__xx(___xx__x___x____x___x_ , -1); break;
			case __x_x_xxxxxxxx_xxxxxx___._xx_____xx_____x_xxx_x_x:
                    __xx___x__xx__xxxxx__xxx._x_x_xxx____x_xx_xx__xx(___xx__x___x____x___x_ , 1); break;
                case __x_x_xxxxxxxx_xxxxxx___.___xxx_x_x_xxx_xxxxx_xx_:
                    __xx___x__xx__xxxxx__xxx.__x__x_xx___xxxx_xx_x__(_________x_xxxxx_xx_xx, ___xx__x___x____x___x_ ); break;
                case __x_x_xxxxxxxx_xxxxxx___._xx_______x_x_x__xxxx_:
                    __xx___x__xx__xxxxx__xxx._xxxxx_xx____x___xx_(_________x_xxxxx_xx_xx, ___xx__x___x____x___x_ ); break;
                case __x_x_xxxxxxxx_xxxxxx___.__x_x_xx__xx___x_x__xx_:
                    __xx___x__xx__xxxxx__xxx._x__x___xxx___x_xxx_____(_________x_xxxxx_xx_xx , ___xx__x___x____x___x_ ); break;
                case __x_x_xxxxxxxx_xxxxxx___._x_x_xxx__xx__x___x___:
                    __xx___x__xx__xxxxx__xxx._xxxx____x_______x_x_x_x(_________x_xxxxx_xx_xx, ___xx__x___x____x___x_ ); break;
                case __x_x_xxxxxxxx_xxxxxx___._____xx_xx__xxx_x_xxx_xx:
                    __xx___x__xx__xxxxx__xxx.__x__x_x__xxx__x_xx___x_(_________x_xxxxx_xx_xx, (_xx_xxxx__x___x_xx_x_x_x)_xx______x__x__x_x___x); break;
                case __x_x_xxxxxxxx_xxxxxx___.___xx_xxx___x____xxxxxx_:
                    __xx___x__xx__xxxxx__xxx._____x_xx__xxxx_xx___xx_(___xx__x___x____x___x_ , (_xx_xxxx__x___x_xx_x_x_x)_xx______x__x__x_x___x); break;
                case __x_x_xxxxxxxx_xxxxxx___.___x_xx___xx_x_xx___xx_x:
                    // This command is rejected with an exception whose message ends with the
                    // command's name.
                    throw new Exception(_________xx_x_x__x__x__x("\u009B»½\u0081\u0086\u0094Øth.pdFIDLZf959\u000E\u000CP\u0012\u001Aìø³ùÎÅÂ×Ó\u00A0ëÿù´\u0086\u008C\u0099\u0099Ao{mcHCX]-.kx", "Ö\u000B»1Z") + $"{_xx_x___xx_x____xx___x_x}");
                // Any unlisted command does nothing. This includes the alignment command, which
                // returns before reaching this point.
                default:return;
            }

            
        }

        /// <summary>
        /// Builds the cell under a position in the given table, tagged with the table's start line.
        /// </summary>
        private Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx __xxxxxx__x__x_x__x_xx__(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _xx__xx_xxxxxx_xx_x_xx, __xxx___xxx_xx______x _xxx__xx_x_x_xx__xx_x_x_)
        {
            // A column of -1, meaning not found, becomes 1 before the decrement, so it maps to
            // zero-based column 0.
            var column = _xxx__xx_x_x_xx__xx_x_x_._____x_xxx_x____xxxx____(_xx__xx_xxxxxx_xx_x_xx);
            if (column == -1)
            {
                column = 1;
            }
            column--;

            // A row of -1 falls back to the table's line count. For example, StartLine 10 and
            // EndLine 14 give row 5.
            var row = _xxx__xx_x_x_xx__xx_x_x_._____x_xx___xxx________x(_xx__xx_xxxxxx_xx_x_xx);
            if (row == -1)
            {
                row = _xxx__xx_x_x_xx__xx_x_x_.EndLine - _xxx__xx_x_x_xx__xx_x_x_.StartLine + 1;
            }
            return new Ixlerio._x__xx__xx__x_x___xx_x_x._x_x__x_xxxx_xxxx____xx(column, row, _xxx__xx_x_x_xx__xx_x_x_.StartLine);
        }
        /// <summary>
        /// Inside one group, one literal is appended at the end of the position's line and another
        /// at the end of the following line, so that next line must exist.
        /// </summary>
        public void _x_x____x__xxxx_xx__xxx_(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _____x_x____x_xxx__xx__x)
        {
            ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("Pz}qkrLVW'", "\u000Bb\u0088\ræäæcEê\u0087"),false);
            var currentLine = ___x_xxx___xxx_x_x___x__.GetLineText(_____x_x____x_xxx__xx__x.Line);
            // The position is the line's length, so the text is inserted after the last character
            // instead of overwriting it.
            ___x_xxx___xxx_x_x___x__.ReplaceText(new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(
                _____x_x____x_xxx__xx__x.Line,
                currentLine.Length), _________xx_x_x__x__x__x("\u0018", "ähëØù\\åp"),
                __x__xxx_________x__x_xx,
                out var changed,
                out var merged, false);
            // The out variables from the first call are reused, but their values are not read
            // afterwards.
            var nextLine = ___x_xxx___xxx_x_x___x__.GetLineText(_____x_x____x_xxx__xx__x.Line + 1);
            ___x_xxx___xxx_x_x___x__.ReplaceText(new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(
                _____x_x____x_xxx__xx__x.Line+1,
                nextLine.Length),_________xx_x_x__x__x__x("À", "Î\u00129°8óï"),
                __x__xxx_________x__x_xx,
                out merged,
                out changed,false);

            ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("T~yuW~PZS#", ""));
        }



        /// <summary>
        /// Returns true only when the selection spans more than two table lines and every non-table
        /// line between the lowest and highest of them is blank. Those blank lines are then
        /// collected, in ascending order, into the second list. With no selection, both lists are
        /// empty and the result is false.
        /// </summary>
        public bool __xxxx__xx____xxx_______(out List<int> _xxxx_xx___x____x_xxxx,out List<int> _xxx_x__x___x_x__xx_xxxx) {

            _xxx_x__x___x_x__xx_xxxx = new List<int>();
            _xxxx_xx___x____x_xxxx =new List<int>();
            bool result = false;
            if (__x__xxx_________x__x_xx.HasSelection)
            {
               

                ___x_xxx___xxx_x_x___x__._x____xx_xx_x____xx____(__x__xxx_________x__x_xx._x_x__x____x_xxx__x_xx, __x__xxx_________x__x_xx.____xx_x_x__x___x__xx_x_,out _xxxx_xx___x____x_xxxx);
                if (_xxxx_xx___x____x_xxxx.Count > 2)
                {

                    for (int y = _xxxx_xx___x____x_xxxx.Min(); y < _xxxx_xx___x____x_xxxx.Max(); y++)
                    {
                        var text = ___x_xxx___xxx_x_x___x__.GetLineText(y);
                        if (!_xxxx_xx___x____x_xxxx.Contains(y))
                        {
                            // Lines that are empty or contain only whitespace count as blank.
                            if (text == string.Empty || string.IsNullOrWhiteSpace(text))
                            {
                                _xxx_x__x___x_x__xx_xxxx.Add(y);
                                result = true;
                            }
                            else
                            {
                                // A gap line with text ends the scan, and false overrides any
                                // earlier blank lines found. The blank lines already added stay in
                                // the list, but callers act only on a true result.
                                result = false;
                                break;
                            }
                        }
                    }

                }
            }
            return result;
        }


        /// <summary>
        /// Merges tables that are separated only by blank lines, using the check above as a gate.
        /// The steps are: pad lines to a common column count, strip alignment prefixes from every
        /// row but the first selected one, then delete the blank lines. All of this happens in one
        /// group.
        /// </summary>
        public void _xx_xx__x_xxxxxxxxxxxxx() {

            if (__xxxx__xx____xxx_______(out var rows, out var emptyRows) == true) {
               

                // The widest selected row sets the column count that every line in the merged span
                // is padded to.
                var maxColumns = 0;

                var startLine = __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line;
                var endLine = __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_.Line;
                int firstLine = -1;
                var lastLine = -1 ;
                for (
                    int x = startLine;
                    x <= endLine;
                    x++) {
                    if (___x_xxx___xxx_x_x___x__.IsTableLine(x)) {
                        firstLine = __xx__x_____x___xxxx__xx(x).StartLine;
                        break;
                    }
                }
                for (
                    int x= endLine;
                    x >= startLine;
                    x--) {
                    if (___x_xxx___xxx_x_x___x__.IsTableLine(x)) {
                        lastLine = __xx__x_____x___xxxx__xx(x).EndLine;
                        break;
                    }
                }

                foreach (var row in rows )
                {
                    maxColumns = Math.Max(__xx__x_____x___xxxx__xx(row).ColumnCount, maxColumns);
                }


                ___x_xxx___xxx_x_x___x__.OpenGroup(__x__xxx_________x__x_xx, _________xx_x_x__x__x__x("eJDZ!\u001F3;\u000C\u0002\u001D<\u0012ÐïýýüÒÄÛÕ", "öÜaòA\u000E\\\u001BóNo5\\l"),false);

                // The span still includes the blank gap lines, so they are padded too before being
                // deleted below.
                for (int line = firstLine; line <= lastLine; line++)
                {
                        var text = ___x_xxx___xxx_x_x___x__.GetLineText(line);

                        // The column count is one less than the number of cell offsets the parser
                        // returns for the line.
                        int columnCount = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.GetCellOffsets(text,false).Length - 1;


                    if ( maxColumns > columnCount)
                    {
                        // Missing columns are added as pipe characters at the line's end. For
                        // example, maxColumns 4 and a line with 2 columns appends "||".
                        var missing = maxColumns - columnCount;
                        ___xxxx__xx__x____xx_x(new string('|',missing), new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(line,text.Length), new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(line, text.Length),
                             out bool replaced, false);  

                    }
                }


                
                // Each row's text is re-read here because the padding step may already have
                // changed it.
                foreach (int x in rows ) {


                    var text = ___x_xxx___xxx_x_x___x__.GetLineText(x);
                    _xx_xxxx__x___x_xx_x_x_x rowStyle;

                    rowStyle = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.ParseAlignment(text, out var rowText);
                    // Every row other than the smallest has its whole line replaced by the text
                    // ParseAlignment returns alongside the style.
                    if (x != rows.Min()) {
                        if (
                            rowStyle != _xx_xxxx__x___x_xx_x_x_x.Default
                            || rowStyle != _xx_xxxx__x___x_xx_x_x_x.None) {
                         ___xxxx__xx__x____xx_x(rowText, new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(x,0),new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(x,text.Length), out bool replaced, false);
                           }
                    }
                }

                
                int removed = 0;

                foreach (int x in emptyRows )
                {
                    int target = x - removed;
                    ___xxxx__xx__x____xx_x("", new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(target, 0), new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(target+1, 0),
                                                                     out bool replaced, false);
                    removed++;
                }
                ___x_xxx___xxx_x_x___x__.CloseGroup(__x__xxx_________x__x_xx, ""); 


            }


        }

        /// <summary>
        /// Moves the caret to a position snapped by the view and collapses the selection onto that
        /// position. The first flag leaves Caret unchanged while Start and End still move, and the
        /// second flag triggers an extra call before the final refresh call.
        /// </summary>
        public void _xxxx_xxxxxx_x__xxx_x__x(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ __xxx__xxx_xx_x_x_xxxx, bool __xxx_xx_xxx_xx_x_x__x, bool __xx_x_x_x_xxx____xx_x_) {

            _x_xx_x_xxxx_xxx__x___x_();
            var position = __xx_xx___xx_x__xx__x_x_._xx___xxx___xx_x_xxxx___(__xxx__xxx_xx_x_x_xxxx, PositionSnapMode._xxxxx____xx_xx_x___x_x, __xx____x__x__xx_xxxx__, false, false, false);
         
          
            if (!__xxx_xx_xxx_xx_x_x__x)
            {
                ___xx_xxx_xx_x_xx_x_x__x.Caret = position;
            }

            ___xx_xxx_xx_x_xx_x_x__x.Start = ___xx_xxx_xx_x_xx_x_x__x.End = position;


            if (__xx_x_x_x_xxx____xx_x_)
            {
                __x_x_x___x__xxx___xxxx_();
            }
            _x__x_x_x_____x___x___x(false,true);
        }
        /// <summary>
        /// Sets Caret, End and Start to the same position, computed from the document's first
        /// block, which leaves an empty selection there.
        /// </summary>
        public void __x_xxx_x_x__xx_____x__() {

            var state = ___xx_xxx_xx_x_xx_x_x__x;
           var  position = ___xx_xxx_xx_x_xx_x_x__x.End = ___xx_xxx_xx_x_xx_x_x__x.Caret = ___x_xxx___xxx_x_x___x__._x_x__xxxx_xx_xx__xx_x_x(___x_xxx___xxx_x_x___x__.FirstBlock);
            state.Start = position;
        }
        /// <summary>
        /// Tests the characters on either side of a column for the requested boundary kind. A word
        /// end needs a word character before and a non-word character after, and a word start is
        /// the reverse. The second pair of kinds applies the same pattern with the other
        /// character-class test. Any other kind returns false.
        /// </summary>
        public bool _xx__x_x_x_x_xx_x__x_x_x(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _x__x___xxx_xxxxxxxxxxxx, _xx_x_________xx__x_ __xxxxxx_xxx_x_x_x_x__x) {

         

            WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.GetCharsAround(___x_xxx___xxx_x_x___x__.GetLineText(_x__x___xxx_xxxxxxxxxxxx.Line), _x__x___xxx_xxxxxxxxxxxx.Column, out var before, out var after);

            if (__xxxxxx_xxx_x_x_x_x__x == _xx_x_________xx__x_._xx_______xx___x_xxxx_x)
            {
                return WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(before) && !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(after);
            }
            else if (__xxxxxx_xxx_x_x_x_x__x == _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx)
            {
                return !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(before) && WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(after);
            }
            else if (__xxxxxx_xxx_x_x_x_x__x == _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_)
            {
                return WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses._xxx_x_x_xx__x__xx_xxx__(before) && !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses._xxx_x_x_xx__x__xx_xxx__(after);
            }
           else if (__xxxxxx_xxx_x_x_x_x__x == _xx_x_________xx__x_._x__x_xxx__x_x_x____x___)
            {
                return !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses._xxx_x_x_xx__x__xx_xxx__(before) && WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses._xxx_x_x_xx__x__xx_xxx__(after);
            }
            else { return false; }
  
        }
        /// <summary>
        /// Widens the boundary test above. If the strict test fails, the second pair of kinds also
        /// accepts a position with non-whitespace on both sides, as in the middle of a run of
        /// characters.
        /// </summary>
        public bool ____xx_xx__xxxx___x__x_(Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ _xxxxx_xxxxx_x____x_, _xx_x_________xx__x_ ____x_x_xx_x_xxxxx_x_x_)
        {
            if (_xx__x_x_x_x_xx_x__x_x_x(_xxxxx_xxxxx_x____x_, ____x_x_xx_x_xxxxx_x_x_)) 
            { return true; }

            WelreLio. _xxxxxx__x___xxx_xxxx_.TextCharacterClasses.GetCharsAround(___x_xxx___xxx_x_x___x__.GetLineText(_xxxxx_xxxxx_x____x_.Line), _xxxxx_xxxxx_x____x_.Column, out var before, out var after);

            if (____x_x_xx_x_xxxxx_x_x_ == _xx_x_________xx__x_.___xxxx__x_xxxx__xx__x_ || ____x_x_xx_x_xxxxx_x_x_ == _xx_x_________xx__x_._x__x_xxx__x_x_x____x___)
            {
                return !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(before) && !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(after);
            }
            else if (____x_x_xx_x_xxxxx_x_x_ == _xx_x_________xx__x_._xx_______xx___x_xxxx_x || ____x_x_xx_x_xxxxx_x_x_ == _xx_x_________xx__x_.____x_x_x_xxxxxxxx_xx)
            {
                // For the two word kinds the fallback repeats the word-end test, so for the start
                // kind a word end also counts.
                return WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(before) && !WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(after);
            }

            else
            {
                return false;
            }
        }
    }
} 
