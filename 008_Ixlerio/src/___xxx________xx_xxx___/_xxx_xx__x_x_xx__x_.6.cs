/*
 * Removes a set of inline marks from one editor line and writes the changed line back as a single
 * replacement. It also converts between line/column positions, packed longs, absolute offsets and
 * location records that count visible characters, optionally inside a cell and a sub-part of that
 * cell. Both location conversions build the same list of visible characters, each tagged with its
 * source index, so a location and a position map back onto each other. Offsets are measured by
 * adding each line's length plus one break character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CSharpMath;
using CSharpMath.Atom;
using CSharpMath.Rendering;
using CSharpMath.SkiaSharp;
using HtmlAgilityPack;
using Newtonsoft.Json;
using ReverseMarkdown;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using WelreLio.SkiaCommon;
using Console = System.Console;

namespace Ixlerio.___xxx________xx_xxx___
{
    public partial class _xxx_xx__x_x_xx__x_{
        /// <summary>
        /// Reads the line, works out its kind and formatted range once, then cuts five mark types
        /// out of that range in turn. The text passes through the same shared transform before and
        /// after the cuts.
        /// </summary>
        public void ___xx__xxxxx____xxxx__(int lineIndex,SavedSelectionState editor)
        {
            if(__xxxxxxxxx___x_xxxxx_x)
                return;
            var text=_xxx_xx_x_xx_x_xx____x_x(lineIndex);
            var original=text;
            // A line counts as code when either the line-based test or the text-based test says
            // so, and code lines skip classification.
            var isCode=___x__xxx__xxx__xx_xxxx(lineIndex)||_xx__x____x__xxx____xxx_._xx____xx____x__xx_xx_(text);
            var rangeStart=0;
            var rangeEnd=0;
            // The line kind and the range bounds are computed once from the unmodified text; each
            // removal below moves the range end back by the characters it took out.
            var lineKind=isCode?__xxx__x___x_x_x_xxxxx_.Code:_xx__x____x__xxx____xxx_._xxx__x__x__x_(text,_xx_x__x_xxx_x____x__x__(lineIndex),out var lineFormat,out rangeStart,out rangeEnd,out var depth,_xxxx_xxx____xxxx__x_x_x);
            text=_xx__x____x__xxx____xxx_._xx_x_x_x____xxxxxxxxx_(text,"","",lineKind,rangeStart,rangeEnd,__x_x_xxxx____xxx__x_x__,___x_x__x_xx_x_xxxx___xx);
            // Each call rewrites the text through ref and returns the ranges it removed. Their
            // summed lengths are taken off rangeEnd so later calls still end at the same content.
            // For example, an end of 10 minus two removed 2-character ranges leaves 6.
            rangeEnd-=_x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_.__x__x__xx__xx__x__xxxx_,ref text,rangeStart,rangeEnd,lineKind).Sum(range=>range.Item2);
            rangeEnd-=_x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_._xx___xxxxx_x__x_xxxx_,ref text,rangeStart,rangeEnd,lineKind).Sum(range=>range.Item2);
            rangeEnd-=_x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_._x__xx_x______x____xx_x,ref text,rangeStart,rangeEnd,lineKind).Sum(range=>range.Item2);
            rangeEnd-=_x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_.____x__xxxxx_x__x_xxx_x_,ref text,rangeStart,rangeEnd,lineKind).Sum(range=>range.Item2);
            rangeEnd-=_x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_._xx_xx_xxx_x_xx___xxx___,ref text,rangeStart,rangeEnd,lineKind).Sum(range=>range.Item2);
            // The two field arguments are passed in the opposite order from the first transform
            // call.
            text=_xx__x____x__xxx____xxx_._xx_x_x_x____xxxxxxxxx_(text,"","",lineKind,rangeStart,rangeEnd,___x_x__x_xx_x_xxxx___xx,__x_x_xxxx____xxx__x_x__);
            // An unchanged line produces no edit.
            if(original!=text){
                var linePosition=new _xx_x_____xxxx_x_____xx_(lineIndex,0);
                _x_x_x__x_x_x_x_xxxx__xx(editor,_xxx_____x_xx_x_xx__x_("Zj{rRN`\\$2 1=\r\u001E7\u0017\rëìàïËÇ×ãß¢¿","\u009B4\u00044$íÊ"),false);
                // The whole original line is replaced at column 0 and the new text is inserted at
                // that same point. The editor calls just before and after surround this pair.
                _xxx_xx_x_x_x_xx__xxxx_x(linePosition,original.Length,editor,out var replaced);
                _x_x_xxxxxxx____xxx____(linePosition,text,editor,out replaced,out var shifted,false);
                _x___x_x___x_xx_xxx_x_x_(editor,_xxx_____x_xx_x_xx__x_("k%*!#91\u000F\u0015\r\u0011âìúïäÆÂÚß±¸º´\u0086¼\u008E\u0091\u008E","÷Ö@*)\u0080£k°"));
            }
        }
        /// <summary>
        /// Returns the (start, length) ranges of one mark type and replaces the text with a copy
        /// that leaves those ranges out.
        /// </summary>
        List<Tuple<int,int>> _x____xx_x______x_xx___(_x___x_xxxxxxxx_xxx__x_ markType,ref string text,int rangeStart,int rangeEnd,__xxx__x___x_x_x_xxxxx_ lineKind)
        {
            var ranges=_xx__x____x__xxx____xxx_._x_xx___x___xx_x_______x(markType,text,lineKind,rangeStart,rangeEnd,___x_x__x_xx_x_xxxx___xx);
            if(ranges.Count>0){
                var builder=new StringBuilder();
                var position=0;
                foreach(var range in ranges){
                    // Ranges must be ascending and must not overlap, because each kept piece runs
                    // from the end of the previous range. For "a**b**" with ranges (1,2) and
                    // (4,2), the pieces are "a" and "b", plus an empty tail, giving "ab".
                    var piece=text.Substring(position,range.Item1-position);
                    position=range.Item1+range.Item2;
                    builder.Append(piece);
                }
                builder.Append(text.Substring(position));
                text=builder.ToString();
            }
            return ranges;
        }
        public long ____xxx__xx_x_x___xx____(_xx_x_____xxxx_x_____xx_ position)
        {
            // Packs a position as line times a fixed multiplier plus column.
            return ((long)position._x_x__xxx___xx____xxx_x)*_x_____x__xx_xx__x__xx+position.___xxx_xx_xx_____xxx___x;
        }
        public int _x_xx___xx___xxxx___x_(_xx_x_____xxxx_x_____xx_ position)
        {
            return _x__x__x_x___xxxxx_____x(__x__x_x__x_x_x_xxx_x__,0,position);
        }
        public _xx_x_____xxxx_x_____xx_ __xxx_xx_xxxx_x____x__(long packed)
        {
            var line=(int)(packed/_x_____x__xx_xx__x__xx);
            var offset=(int)(packed%_x_____x__xx_xx__x__xx);
            if(offset>__x____x_xxx__x_xx_){
                offset-=(int)_x_____x__xx_xx__x__xx;
                line++;
            }
            // Rebuilding through OffsetPosition from the start of the line lets that negative
            // offset move onto earlier lines.
            return OffsetPosition(new _xx_x_____xxxx_x_____xx_(line,0),offset,true);
        }
        public List<_xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_>_xx_xx__xxxx_x__x__xx___(string text,bool isCode,bool keepBreaks)
        {
            // Code text is given no marks, so every character stays visible.
            var lineKind=isCode?__xxx__x___x_x_x_xxxxx_.Code:_xx__x____x__xxx____xxx_._xxx__x__x__x_(text,false,out var lineFormat,out var rangeStart,out var rangeEnd,out var depth,_xxxx_xxx____xxxx__x_x_x);
            List<_x___x_x_xxxxx______x_>marks;
            if(!isCode)
                marks=__x_______x_x_____x_xx_(text,isCode,false);
            else
                marks=new List<_x___x_x_xxxxx______x_>();
            return _xx_xx__xxxx_x__x__xx___(text,lineKind,marks,keepBreaks);
        }

        /// <summary>
        /// Lists the characters that fall outside all marks, each paired with its index in the
        /// text.
        /// </summary>
        private List<_xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_>_xx_xx__xxxx_x__x__xx___(string text,__xxx__x___x_x_x_xxxxx_ lineKind,List<_x___x_x_xxxxx______x_>marks,bool keepBreaks)
        {
            var result=new List<_xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_>();
            // Only mark types in the allowed set affect visibility.
            marks=marks.Where(mark=>_xxx_____xx_xxx_x__x_x.Contains(mark.__xx__xx__xxxxxxx_xxx_xx)).ToList();
            List<_x___x_x_xxxxx______x_>extraMarks=new List<_x___x_x_xxxxx______x_>();
            foreach(var mark in marks){
                // A closing mark of this type gets a pair of hiding marks around the single
                // character at its position, which hides that character.
                if(mark.__xx__xx__xxxxxxx_xxx_xx==_x___x_xxxxxxxx_xxx__x_._xxxxxxxx__xxx____x__xxx&&!mark.__xx_xxx__xx_xxx___x_x_x){
                    extraMarks.Add(new _x___x_x_xxxxx______x_(_x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______,mark.___xx_xx_x_xxxxx__xxx__x,true,null,null));
                    extraMarks.Add(new _x___x_x_xxxxx______x_(_x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______,mark.___xx_xx_x_xxxxx__xxx__x+1,false,null,null));
                }
            }
            // This opening mark at Length+1 flushes the trailing visible run. Index Length is
            // emitted as '\0', which gives a slot after the last character. For example, "ab" with
            // no marks gives 'a'@0, 'b'@1 and '\0'@2.
            extraMarks.Add(new _x___x_x_xxxxx______x_(_x___x_xxxxxxxx_xxx__x_._xxxxx__x__xx__xx_______,text.Length+1,true,null,null));
            marks.AddRange(extraMarks);
            // The walk depends on marks being in the order their own comparison gives.
            marks.Sort();
            var depth=0;
            var lastIndex=0;
            for(var i=0;i<marks.Count;i++){
                var current=marks[i];
                var nextDepth=depth+(current.__xx_xxx__xx_xxx___x_x_x?1:-1);
                // Characters are emitted only when depth rises from zero. They run from the
                // previous mark's position up to this one.
                if(nextDepth>0&&depth==0){
                    for(var j=lastIndex;j<current.___xx_xx_x_xxxxx__xxx__x;j++){
                        if(j==text.Length)
                            result.Add(new _xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_('\0',j));
                        else
                            result.Add(new _xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_(text[j],j));
                    }
                    // With keepBreaks, an opening mark of this type adds a '\n' entry at its
                    // position, which the location code treats as a break.
                    if(keepBreaks&&current.__xx__xx__xxxxxxx_xxx_xx==_x___x_xxxxxxxx_xxx__x_._x____x_xx__x___xxxx___&&current.__xx_xxx__xx_xxx___x_x_x)
                        result.Add(new _xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_('\n',current.___xx_xx_x_xxxxx__xxx__x));
                }
                // lastIndex advances on every mark, so text between nested marks is never emitted.
                lastIndex=current.___xx_xx_x_xxxxx__xxx__x;
                depth=nextDepth;
            }
            return result;
        }
        public _xx_x_____xxxx_x_____xx_ _xx___xxxx_xxxxxxx__xx__(_x__x_xx____xxxx_____xx_ location)
        {
            // Locations that are null, past the last line or have a negative column map to the
            // invalid position.
            if(location==null||location.__xx____x_x__xx__xx__xx>=___x____xxxx__xx_xx_)
                return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
            var line=location.__xx____x_x__xx__xx__xx;
            var column=location._x_xx____x_x__xxxx_xx___;
            if(column<0)
                return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
            // A location that is not detailed already holds a raw column.
            if(!location._xxx___x__x___x___xx_x_)
                return new _xx_x_____xxxx_x_____xx_(line,column);
            var offset=0;
            var text=_xxx_xx_x_xx_x_xx____x_x(line);
            List<_xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_> chars;
            // The cell index is applied only when a sub-index is also present. Otherwise the whole
            // line is used.
            if(location.____xxxxx_x_x__x___x_xx_!=null){
                if(location.__x_x_____xxxx____xx_!=null){
                    var cellStarts=_xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(text,false);
                    if(cellStarts.Length<=location.____xxxxx_x_x__x___x_xx_.Value)
                        return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
                    offset+=cellStarts[location.____xxxxx_x_x__x___x_xx_.Value];
                    var cell=_xx__x____x__xxx____xxx_._xxxx_x_xxxxxxx_xx_xxx__(text,false)[location.____xxxxx_x_x__x___x_xx_.Value];
                    // Sub-index 1 is the start of the cell. Sub-index n > 1 begins just past
                    // separator match n-2, so sub-index 3 cuts after the second match, and that
                    // cut is added to the offset.
                    if(location.__x_x_____xxxx____xx_!=null&&location.__x_x_____xxxx____xx_.Value>1){
                        var matches =_xx__x____x__xxx____xxx_._x___x_xx_x_xx_x_xx___x_.Matches(cell);
                        if(matches .Count<=location.__x_x_____xxxx____xx_.Value-2)
                            return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
                        var cut=matches [location.__x_x_____xxxx____xx_.Value-2].Groups[1].Index+_xx__x____x__xxx____xxx_.___x__xx________x__xx_.Length;
                        offset+=cut;
                        text=cell.Substring(cut);
                    }else
                        text=cell;
                }
            }
            chars=_xx_xx__xxxx_x__x__xx___(text,___x__xxx__xxx__xx_xxxx(line),true);
            // A column past the visible characters is invalid, except on lines the cell predicate
            // accepts. Those map to the second-to-last cell start.
            if(column>=chars.Count){
                if(!_xx_x__x_xxx_x____x__x__(line))
                    return _xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx;
                var starts=_xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(text,false);
                return new _xx_x_____xxxx_x_____xx_(line,starts[starts.Length-2]);
            }
            // After a visible character that is not a '\n', the position goes just past that
            // character's source index. After a break, or at column 0, it goes onto the character
            // at the column itself.
            var afterChar=column>0&&chars[column-1]._x________xxxx_xxxx_x_xx  != '\n'   ;
            return new _xx_x_____xxxx_x_____xx_(line,chars[afterChar&& column!=0?column-1:column]._x_xxx__xxx__x______xx+(afterChar?1:0)+offset);
        }
        public _x__x_xx____xxxx_____xx_ __xxxx__x__xxx___xx__x_x(_xx_x_____xxxx_x_____xx_ position,bool detailed)
        {
            if(position==_xx_x_____xxxx_x_____xx_._x___xxxx________xxxxxxx)
                return null;
            var line=position._x_x__xxx___xx____xxx_x;
            var column=position.___xxx_xx_xx_____xxx___x;
            // This is the inverse of the conversion above, and it produces the same cell,
            // sub-index and column numbering.
            var location=new _x__x_xx____xxxx_____xx_(){_xxx___x__x___x___xx_x_=detailed,__xx____x_x__xx__xx__xx=line};
            if(!detailed){
                location._x_xx____x_x__xxxx_xx___=column;
                return location;
            }
            var text=_xxx_xx_x_xx_x_xx____x_x(line);
            List<_xxx_xx__x_x_xx__x_._x__xxxx_x__x_x__x__xxx_> chars;
            if(_xx_x__x_xxx_x____x__x__(line))
            {
                var cellStarts=_xx__x____x__xxx____xxx_.__xx_x_x_xx__xx____xxx_(text,false);
                var cells=_xx__x____x__xxx____xxx_._xxxx_x_xxxxxxx_xx_xxx__(text,false);
                // Finds the cell that holds the column, then makes the column relative to that
                // cell.
                location.____xxxxx_x_x__x___x_xx_=_xx__x____x__xxx____xxx_.___xx__xx__x___xxx_xx_x_(cellStarts,column);
                column-=cellStarts[location.____xxxxx_x_x__x___x_xx_.Value];
                var cell=cells[location.____xxxxx_x_x__x___x_xx_.Value];
                var parts=__x_x_xxxxx___xx__x_x__x._x_x_x____x_____x_______(_xx__x____x__xxx____xxx_._x___x_xx_x_xx_x_xx___x_,cell,1,-1);
                for(var i=0;i<parts.Length;i++)
                {
                    var part=parts[i];
                    // Sub-parts are numbered from 1, and each skipped part also skips its
                    // separator. If no part fits, the sub-index stays unset and the whole line is
                    // used.
                    if (column<=part.Length)
                    {
                        location.__x_x_____xxxx____xx_=i+1;
                        text=parts[i];
                        break;
                    }
                    else
                        column-=(part.Length+_xx__x____x__xxx____xxx_.___x__xx________x__xx_.Length);
                }
            }
            chars=_xx_xx__xxxx_x__x__xx___(text,___x__xxx__xxx__xx_xxxx(line),true);
            // The column becomes the index of the first visible character whose source index is at
            // or past it. When there is none, it becomes the count of visible characters.
            for(var i=0;i<chars.Count;i++)
                if(chars[i]._x_xxx__xxx__x______xx>=column)
                {
                    location._x_xx____x_x__xxxx_xx___=i;
                    return location;
                }
            location._x_xx____x_x__xxxx_xx___=chars.Count;
            return location;
        }

        public _xx_x_____xxxx_x_____xx_ _xxx____xxx_xx___xx__x_(int offset)
        {
            // Measures the offset from the fixed base position field.
            return OffsetPosition(__xxx_____xx_x___x_____x,offset,true);
        }
        /// <summary>
        /// Expects the lines list to begin at firstLine. For lines "ab" and "cde", position (1,2)
        /// gives 2+(2+1)=5.
        /// </summary>
        private int _x__x__x_x___xxxxx_____x(List<string> lines,int firstLine,_xx_x_____xxxx_x_____xx_ position)
        {
            var lineCount=position._x_x__xxx___xx____xxx_x-firstLine;
            var total=position.___xxx_xx_xx_____xxx___x;
            for(var i=0;i<lineCount;i++)
                total+=lines[i].Length+1;
            return total;
        }
        public _xx_x_____xxxx_x_____xx_ __xxxxx__x___xxx_xx_x_xx(_xx_x_____xxxx_x_____xx_ position,__xxx_xxxx_x__xxx_xx_xx_ direction,bool extend,bool firstOption=false,bool secondOption=false,bool thirdOption=false)
        {
            // Each call gets two new empty sets, so the work sets never carry over between calls.
            return _xxxx__xxxx___xx__x(position,direction,extend,firstOption,secondOption,thirdOption,new HashSet<_xx_x_____xxxx_x_____xx_>(),new HashSet<_xx_x_____xxxx_x_____xx_>());
        }
    }
}
