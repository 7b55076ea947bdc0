/*
 * Applies structural edits to line-based tables. The main entry point finds the table at a
 * position and turns either that cell or a selected rectangle into column-and-row targets. It then
 * replays each target through a dispatcher that maps an operation value to one editor call, all
 * inside a single editing callback. The other members pad and tidy a titled table, set stored
 * selection positions, and test whether a position sits where a text test flips between the text
 * before and after it. Multi-step edits sit between a begin call and an end call on the same
 * object.
 */
using System.Linq;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;

namespace Ixlerio.______xxxx_xx__xx_x____;
public partial class ___x__xxx__xxxx_____xx:IIxlerioSheet,System.IDisposable{
    /// <summary>
    /// Looks up the table at the position's line and falls back to the line above before throwing
    /// an exception that names the position. The alignment operation is handled alone, by rewriting
    /// the mark at the start of the table's first line. Every other operation becomes a list of
    /// targets that go through the dispatcher inside one callback.
    /// </summary>
    internal void __xx____xx_x_x___x_xx__x(_____xx___xxxxxxx_x_xx__ ___xx_x__xxx___xx__x__xx,_xxxxxx_x_xx_xx__xx___ _____x_x___x___x__x_x__,object _xxxxxxxxx____x_x__xxx=null){
        var table=____x__x__xx_x__xx_xxx__.___xxxxxx_x_xx__x_____x_(___xx_x__xxx___xx__x__xx.__xx____xx______x__x____);
        if(table==null){
           // A position one line past a table still resolves: if row 12 has no table, row 11 is
           // tried next.
           table=____x__x__xx_x__xx_xxx__.___xxxxxx_x_xx__x_____x_(___xx_x__xxx___xx__x__xx.__xx____xx______x__x____-1);
           if(table==null)throw new System.InvalidOperationException(_x__x___xxxx__xx_x_xx_x("Äþ¸ëÇÏØÞâ¯¿¢°\u0081Ì\u0092\u008E\"","½­Óo·×¦··¡")+$"{___xx_x__xxx___xx__x__xx}");
        }
        if(_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._xxx___xx___xx____x__x){
           // For this operation the extra argument must hold an alignment value; a null or a value
           // of another type makes the unboxing cast throw.
           var alignment=(_x__xx__xx__xx_xx_xxxxx)_xxxxxxxxx____x_x__xxx;
           // Reads the alignment currently encoded on the table's first line; the parsed content
           // is discarded.
           var current=_xxx_____xx____x____x_x._x_____x__x_xxxx_x__xx_x(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(table.__x___x___x______xxxxx_),out _);
           var currentMark=_xxx_____xx____x____x_x._x_xxxxx___xxxx__x_x(current);
           var newMark=_xxx_____xx____x____x_x._x_xxxxx___xxxx__x_x(alignment);
           // Nothing is edited when the old and new marks are equal, so applying the same
           // alignment twice leaves the text untouched.
           if(!string.Equals(currentMark,newMark)){
              _xx_xxxxxxx__x___x___x_._xxx___xx_x_x_____xx__(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("T`zEX@^\u0016(2;;&\u0003\u001E\u0017àæë","¼Ã×!·£ÎÆÑ"),false);
              var head=new _____xx___xxxxxxx_x_xx__(table.__x___x___x______xxxxx_,0);
              // The old mark is removed only for a current value other than zero and Default, by
              // deleting as many characters from column 0 as the old mark string has.
              if(current!=0&&current!=_x__xx__xx__xx_xx_xxxxx.Default)_xx_xxxxxxx__x___x___x_.___xxxx__x_xx__xx_x____x(head,currentMark.Length,___xxxxx_x_x__x_xxx_xxx_,out _);
              // Left and Default insert no mark, so the line then starts with plain content; any
              // other alignment inserts its mark at column 0.
              if(alignment!=_x__xx__xx__xx_xx_xxxxx.Left&&alignment!=_x__xx__xx__xx_xx_xxxxx.Default)_xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(head,newMark,___xxxxx_x_x__x_xxx_xxx_,out _,out _,false);

              _xx_xxxxxxx__x___x___x_._x_xxx_x___x_xxxxxx_xx(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("^ZLSBJ \u001828\r\r,\u0019\u0010éêüý","ãÌï¶ÉÆÂèÉè"));
           }
           return;
        }
        var targets=new System.Collections.Generic.List<_x________xxx_xxxxxxx_xx>();
        // These four operations take both a column and a row, so they apply to every cell of the
        // selected rectangle; all other operations use only the cell at the given position.
        if(_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._x_x_________x__xxx_x_x||_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___.___x_x___x_xx_x_x__||_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._x_x__xxx__xx___x_xxx_x_||_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._x___x____x_x__x____xx_){
           __x___xx__xx__x__x_.___x_x___x_x____xxx___x(__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x,__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__,out var firstX,out var firstY,out var lastX,out var lastY);
           // A first column of -1 means there is no rectangle, so only the position's own cell is
           // used.
           if(firstX==-1)targets.Add(_xx__x_x_xxxx___xxxxx_x_(___xx_x__xxx___xx__x__xx,table));
           else{
              // Selection columns are shifted down by one to match the zero-based columns built
              // below. For example, columns 1..2 and rows 3..4 give four targets at columns 0..1.
              // Each target records the first line of the table at the selection start.
              for(var y=firstY;y<=lastY;y++)for(var x=firstX;x<=lastX;x++)targets.Add(new _x________xxx_xxxxxxx_xx(x-1,y,__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____));
           }
        }else{
           targets.Add(_xx__x_x_xxxx___xxxxx_x_(___xx_x__xxx___xx__x__xx,table));
        }
        // Sorting and dispatch run inside the callback so every target is applied through the one
        // editor it receives.
        __x_xx___x_x__x_x_xxxxxx.___x___x_x_x_x_x__xxx__(__x___xx__xx__x__x_,____x__x__xx_x__xx_xxx__,table.__x___x___x______xxxxx_,editor=>{
           if(_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._x_x_________x__xxx_x_x){
              // Targets are applied from the highest column down here, and from the highest row
              // down for the next operation. If an edit shifts the indices after it, this order
              // keeps the indices of targets not yet applied valid.
              targets=targets.OrderByDescending(target=>target._x__xxx_xxxxxx___x__)
                 .ToList();
           }
           if(_____x_x___x___x__x_x__==_xxxxxx_x_xx_xx__xx___._x_x__xxx__xx___x_xxx_x_){
              targets=targets.OrderByDescending(target=>target.___xx____xx___xx__xxx)
                 .ToList();
           }
           foreach(var target in targets){
              __x_xx_x_xx_xxxx_xx__xxx(_____x_x___x___x__x_x__,editor,target._x__xxx_xxxxxx___x__,target.___xx____xx___xx__xxx,_xxxxxxxxx____x_x__xxx);
           }
        });
     }
    /// <summary>
    /// Maps one operation to one editor call for a single cell. Several operations come in pairs
    /// that call the same editor method: once with the index as given and a false flag and once
    /// with the index plus one and a true flag, or once with a delta of -1 and once with +1.
    /// Operations without a case, including the alignment one handled earlier, do nothing; one
    /// value throws with its name in the message.
    /// </summary>
    void __x_xx_x_xx_xxxx_xx__xxx(_xxxxxx_x_xx_xx__xx___ _x_xxx___x_x_x_x_____x,
       __x_xx___x_x__x_x_xxxxxx _xxx_____xxxxxxx_xxx_xx,int _x__x____xx__xx__x__x_xx,int _xxx_x__x_xx__x_x_xxxx_x,object _xx_xxx__x_xxxx__xx__xxx){
        switch(_x_xxx___x_x_x_x_____x){
        default: return;
        case _xxxxxx_x_xx_xx__xx___._x_x_x__xxxxxxx_xxxxxx_x:
           _xxx_____xxxxxxx_xxx_xx._x_____x_____x_xx_x_x___(_x__x____xx__xx__x__x_xx,false);
           break;
        case _xxxxxx_x_xx_xx__xx___._xxx_x__x_xxx____x___xx:
           _xxx_____xxxxxxx_xxx_xx._x_____x_____x_xx_x_x___(_x__x____xx__xx__x__x_xx+1,true);break;
        case _xxxxxx_x_xx_xx__xx___._xxxxx__x_xx__xxx___x__:
           _xxx_____xxxxxxx_xxx_xx._x___xx_____x__xx_(_x__x____xx__xx__x__x_xx);break;
        case _xxxxxx_x_xx_xx__xx___.___x_x___x___xx_xx__xxx:
           _xxx_____xxxxxxx_xxx_xx._x_xxx__x_xx_xxx__xx_x(_xxx_x__x_xx__x_x_xxxx_x,false);break;
        case _xxxxxx_x_xx_xx__xx___._xxxxxxx_xxxx___x_x__xx:
           _xxx_____xxxxxxx_xxx_xx._x_xxx__x_xx_xxx__xx_x(_xxx_x__x_xx__x_x_xxxx_x+1,true);break;
        case _xxxxxx_x_xx_xx__xx___._x__x_xx_x_xx_x_x_x__x_:
           _xxx_____xxxxxxx_xxx_xx.__xxxx__xx_x___xx____(_xxx_x__x_xx__x_x_xxxx_x);break;
        case _xxxxxx_x_xx_xx__xx___._x____x__x__x__xx_x_x___:
           _xxx_____xxxxxxx_xxx_xx.__xx___x_x_xxxx_x_xx__(_x__x____xx__xx__x__x_xx,-1);break;
        case _xxxxxx_x_xx_xx__xx___.__x_x_x___x___x_xx__xxx_:
           _xxx_____xxxxxxx_xxx_xx.__xx___x_x_xxxx_x_xx__(_x__x____xx__xx__x__x_xx,1);break;
        case _xxxxxx_x_xx_xx__xx___._xx_x__xx_xxx_xxx__xx:
           _xxx_____xxxxxxx_xxx_xx.__xx__x___x__xxx_x_xxxx_(_xxx_x__x_xx__x_x_xxxx_x,-1);break;
        case _xxxxxx_x_xx_xx__xx___._x_x__x___x_x________xx_:
           _xxx_____xxxxxxx_xxx_xx.__xx__x___x__xxx_x_xxxx_(_xxx_x__x_xx__x_x_xxxx_x,1);break;
        case _xxxxxx_x_xx_xx__xx___.___x_x___x_xx_x_x__:
           _xxx_____xxxxxxx_xxx_xx.__xx___x__xx___x_xx___x(_x__x____xx__xx__x__x_xx,_xxx_x__x_xx__x_x_xxxx_x);break;
        case _xxxxxx_x_xx_xx__xx___._x_x_________x__xxx_x_x:
           _xxx_____xxxxxxx_xxx_xx.__x_x__xxx______xx__xxxx(_x__x____xx__xx__x__x_xx,_xxx_x__x_xx__x_x_xxxx_x);break;
        case _xxxxxx_x_xx_xx__xx___._x___x____x_x__x____xx_:
           _xxx_____xxxxxxx_xxx_xx.____x_x___xx__xx___x_x(_x__x____xx__xx__x__x_xx,_xxx_x__x_xx__x_x_xxxx_x);break;
        case _xxxxxx_x_xx_xx__xx___._x_x__xxx__xx___x_xxx_x_:
           _xxx_____xxxxxxx_xxx_xx.___xx_____xx____xxxx_xxx(_x__x____xx__xx__x__x_xx,_xxx_x__x_xx__x_x_xxxx_x);break;

        case _xxxxxx_x_xx_xx__xx___.__x______x__xxx___xxx:
           // Both alignment cases unbox the extra argument, so callers must pass an alignment
           // value for them.
           _xxx_____xxxxxxx_xxx_xx.___xxxxx_xx_x_x_xx_x__x(_x__x____xx__xx__x__x_xx,(_x__xx__xx__xx_xx_xxxxx)_xx_xxx__x_xxxx__xx__xxx);break;
        case _xxxxxx_x_xx_xx__xx___.___x_xxx__x_x__xxxxx__x:
           _xxx_____xxxxxxx_xxx_xx._xxx_x_xxx_x__xxxx_xxx_(_xxx_x__x_xx__x_x_xxxx_x,(_x__xx__xx__xx_xx_xxxxx)_xx_xxx__x_xxxx__xx__xxx);break;

        case _xxxxxx_x_xx_xx__xx___.___x_______x_x____x___:
           throw new System.Exception(_x__x___xxxx__xx_x_xx_x("\u00020\u0004\u000E\u001F\u001F¡üà¶øÜÎÑÌ´¢î¡½\u0081\u0086\u0094Øecga<@E\\U^()tvB=\u0011\u0015\u0012àÉ÷óÕëÀÛÐ¥¥¶ãÀ",
              "èÈG^´\u0083&×É")+$"{_x_xxx___x_x_x_x_____x}");
        }
     }
    /// <summary>
    /// Builds a zero-based target from the table's lookups at the position. An unknown column (-1)
    /// is treated as column 1 and so becomes 0, while column 3 becomes 2. An unknown row becomes
    /// the table's line span: end 14 minus start 10 plus 1 gives 5. The target keeps the table's
    /// start line.
    /// </summary>
    _x________xxx_xxxxxxx_xx _xx__x_x_xxxx___xxxxx_x_(_____xx___xxxxxxx_x_xx__ _____xx___x_xxx_xx__xxx,
       _xxx_____xxxx_____xxxx_x _xx___x_xxx______xxx__xx){
        var column=_xx___x_xxx______xxx__xx.__x__x__x_x_x_x_x__x_x(_____xx___x_xxx_xx__xxx);
        if(column==-1)column=1;
        column--;
        var row=_xx___x_xxx______xxx__xx.__x_x_x_x_xxxxxx_xxxx_(_____xx___x_xxx_xx__xxx);
        if(row==-1)row=_xx___x_xxx______xxx__xx.__xxxx____x__x_x__x_xxxx-_xx___x_xxx______xxx__xx.__x___x___x______xxxxx_+1;
        return new _x________xxx_xxxxxxx_xx(column,row,_xx___x_xxx______xxx__xx.__x___x___x______xxxxx_);
     }
    /// <summary>
    /// Appends one fixed string to the end of the position's line and another to the end of the
    /// following line, between one pair of begin and end calls.
    /// </summary>
    public void _x___xxx_x___xxxx__x_xx(_____xx___xxxxxxx_x_xx__ _x_________xxxx___x_xx__){
        _xx_xxxxxxx__x___x___x_._xxx___xx_x_x_____xx__(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("¾\u0084\u0097j~Ey}JH","\u0083Â\\K×ÐUÖ¿ºWKZ"),false);
        var line=_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x_________xxxx___x_xx__.__xx____xx______x__x____);
        _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(new _____xx___xxxxxxx_x_xx__(_x_________xxxx___x_xx__.__xx____xx______x__x____,line.Length),_x__x___xxxx__xx_x_xx_x("\u000E","¸.\u0099\u0083bp1\t¸Ãõ"),___xxxxx_x_x__x_xxx_xxx_,out _,out _,false);
        var nextLine=_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x_________xxxx___x_xx__.__xx____xx______x__x____+1);
        _xx_xxxxxxx__x___x___x_._xx_x__xx__x_xxxx____x_x(new _____xx___xxxxxxx_x_xx__(_x_________xxxx___x_xx__.__xx____xx______x__x____+1,nextLine.Length),_x__x___xxxx__xx_x_xx_x("ù","hFHük\u0015ê¼b\u00AD"),___xxxxx_x_x__x_xxx_xxx_,out _,out _,false);
        _xx_xxxxxxx__x___x___x_._x_xxx_x___x_xxxxxx_xx(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("=\u0005\u0010êþÅùýÊÈ","W|guwsJw\u007FHQQX"));
     }
    /// <summary>
    /// When the object's flag is set, fills the first list with rows reported between its start and
    /// end positions. It then scans from the lowest of those rows to just below the highest. Each
    /// gap row that is empty or whitespace is added to the second list. With two or fewer rows, or
    /// no gaps, the result is false.
    /// </summary>
    public bool _x_xxxxxx________(out System.Collections.Generic.List<int> __xxxx______xxxxxxx,
       out System.Collections.Generic.List<int> __xxx_xx_x__xx__xx__x__){
        __xxx_xx_x__xx__xx__x__=new System.Collections.Generic.List<int>();
        __xxxx______xxxxxxx=new System.Collections.Generic.List<int>();

        var found=false;
        if(___xxxxx_x_x__x_xxx_xxx_._xx___xxxxx_x__xxxx_){
           _xx_xxxxxxx__x___x___x_._x__x_xx_xx__xx__x__xx__(___xxxxx_x_x__x_xxx_xxx_._xx___xxxx__x_______x_x,___xxxxx_x_x__x_xxx_xxx_._xx_x_xx___xxxx__xxxxx__,out __xxxx______xxxxxxx);
           if(__xxxx______xxxxxxx.Count>2){
              for(var row=__xxxx______xxxxxxx.Min();row<__xxxx______xxxxxxx.Max();row++){
                 var line=_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(row);
                 if(!__xxxx______xxxxxxx.Contains(row)){
                    if(line==string.Empty||string.IsNullOrWhiteSpace(line)){
                        __xxx_xx_x__xx__xx__x__.Add(row);
                        found=true;
                     }else{
                        // A non-blank gap row stops the scan and makes the result false even if
                        // earlier gaps were blank, though rows already added stay in the second
                        // list.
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
    /// Runs only when the check above finds blank gaps. It pads the lines of the tables spanning
    /// the selection to the widest column count among the first-list rows. It then rewrites each of
    /// those rows except the lowest to the content returned by the alignment parser and deletes the
    /// blank rows, all between one pair of begin and end calls.
    /// </summary>
    public void _xx_xxx_xx___xxx_x_x__xx(){
       if(_x_xxxxxx________(out var titleRows,out var blankRows)){
          var width=0;
          var first=__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x.__xx____xx______x__x____;
          var last=__x___xx__xx__x__x_._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__.__xx____xx______x__x____;
          var top=-1;var bottom=-1;
          // top becomes the start line of the table holding the first matching row when scanning
          // down; bottom below becomes the end line of the table holding the last matching row
          // when scanning up.
          for(var row=first;row<=last;row++)if(_xx_xxxxxxx__x___x___x_._x__xxxxx_x__xx_xxx(row)){
                top=__xxxxxxx__xx_xxx____x_x(row).__x___x___x______xxxxx_;break;
             }
          for(var row=last;row>=first;row--)if(_xx_xxxxxxx__x___x___x_._x__xxxxx_x__xx_xxx(row)){
                bottom=__xxxxxxx__xx_xxx____x_x(row).__xxxx____x__x_x__x_xxxx;break;
             }
          foreach(var row in titleRows)width=System.Math.Max(__xxxxxxx__xx_xxx____x_x(row)._x_x__xx_x__x_xx_x__x,width);
          _xx_xxxxxxx__x___x___x_._xxx___xx_x_x_____xx__(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("Noc\u007FzrLVW':\u00199\r\0\0\u0016\u0019õáàø","@CM_d^EQÅÎ¯±å®¸"),false);
          for(var row=top;row<=bottom;row++){
             var line=_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(row);
             // columns is the part count minus one; with width 4 and a line that splits into 3
             // parts, columns is 2 and 2 '|' characters are appended.
             var columns=_xxx_____xx____x____x_x._xx_x_xx__x___xx___(line,false).Length-1;
             if(width>columns){
                var missing=width-columns;
                // Equal start and end positions at the line end make the replacement a pure
                // insertion.
                _x_xxx__x_x_x___xx__xxx_(new string('|',missing),new _____xx___xxxxxxx_x_xx__(row,line.Length),new _____xx___xxxxxxx_x_xx__(row,line.Length),out _,false);
             }
          }
          foreach(var row in titleRows){
             var line=_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(row);
             var alignment=_xxx_____xx____x____x_x._x_____x__x_xxxx_x__xx_x(line,out var content);
             // The lowest first-list row is left as it is.
             if(row!=titleRows.Min()){
                if(alignment!=_x__xx__xx__xx_xx_xxxxx.Default||alignment!=0){
                   _x_xxx__x_x_x___xx__xxx_(content,new _____xx___xxxxxxx_x_xx__(row,0),new _____xx___xxxxxxx_x_xx__(row,line.Length),out _,false);
                }
             }
          }
          // Each deletion removes a whole line, from column 0 to column 0 of the next line, so
          // every later blank row has moved up by the number already removed. Blank rows 5 and 8
          // are deleted at 5 and then at 7. This relies on the second list being ascending, which
          // the scan above produces.
          var removed=0;foreach(var row in blankRows){
             var target=row-removed;
             _x_xxx__x_x_x___xx__xxx_("",new _____xx___xxxxxxx_x_xx__(target,0),new _____xx___xxxxxxx_x_xx__(target+1,0),out _,false);
             removed++;
          }
          _xx_xxxxxxx__x___x___x_._x_xxx_x___x_xxxxxx_xx(___xxxxx_x_x__x_xxx_xxx_,_x__x___xxxx__xx_x_xx_x("\u009A¥¢ªªÁÐÎ»ÐÝÂÈÌÉÈÔÐ","ùÄÀÚÓÉÉÍèÝÚËÌÇ"));
       }
    }
    /// <summary>
    /// Resets state, then derives a selection from the position with fixed mode arguments. A true
    /// first flag leaves one stored position unchanged; the other two always take the new
    /// selection. The second flag adds an extra call before the final update.
    /// </summary>
    public void _x__x_x__xxxx_xx__x__x__(_____xx___xxxxxxx_x_xx__ ____x_xxx_xx_x_x_x_,bool __x______x__x___xx_xxxxx,bool _xx___x_xxxxxxx_xxxxx_xx){
        _x_xxxxxxx_xx_x_xx_x_xx_();
        var selection=__x___xx__xx__x__x_.__x_____xx__x_x_xx___x__(____x_xxx_xx_x_x_x_,__x____xxx_x__x_x__xxxxx.__x____xxxx_x_x__xx____x,_x___x___xxx_x___xx____,false,false,false);
        if(!__x______x__x___xx_xxxxx) _x__x__x__x_xxxx_xx___xx.__xx_x_xx__xxx_x____x_x = selection;
        _x__x__x__x_xxxx_xx___xx.__xxxx____xxx_____x_xx_x =  _x__x__x__x_xxxx_xx___xx.__xxxxxx____x___xxxxxx__ = selection;  
        if(_xx___x_xxxxxxx_xxxxx_xx) ____x_xxxxx__x_xx_x_x_xx();
        __xx_xxx____x_xx_xx_x___(false, true);
     }
    public void _x_x__x_xx__________x___(){
        var state = _x__x__x__x_xxxx_xx___xx;
       // Converts the value read from the text object into a position and stores it in three
       // position fields: two through the chained assignment and the third through state.
       _____xx___xxxxxxx_x_xx__ start = _x__x__x__x_xxxx_xx___xx.__xxxxxx____x___xxxxxx__ = _x__x__x__x_xxxx_xx___xx.__xx_x_xx__xxx_x____x_x = _xx_xxxxxxx__x___x___x_._x_x_xx__x_x___x_x_(_xx_xxxxxxx__x___x___x_._xx__x_xxxx_x_x_xxx__x_);
        state.__xxxx____xxx_____x_xx_x = start;
     }
    /// <summary>
    /// Splits the position's line at its character offset into before and after text. For two
    /// directions it returns true when the first test passes on one side and fails on the other, in
    /// the order each direction requires. The other two directions do the same with the second
    /// test, and any other direction gives false.
    /// </summary>
    public bool _x_xxxx__xxx_xxx_x_x_x__(
       _____xx___xxxxxxx_x_xx__ _xxxxx_____x__xxx_x_x_x,______x_x_x_x__x_x___x_x __x_x__xx______x_xxxxxx){
       WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_xxxxx_____x__xxx_x_x_x.__xx____xx______x__x____) ,_xxxxx_____x__xxx_x_x_x._xx_xx_xx_xx_xx_x__x_,out var before, out var after);
       if (__x_x__xx______x_xxxxxx == ______x_x_x_x__x_x___x_x._x_xxxx_x_xx_x_x_x_x_) return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) == true
                && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after) == false;
        else if(__x_x__xx______x_xxxxxx == ______x_x_x_x__x_x___x_x._xxxxxxxx__x_xx_x___x___) return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) == false
                && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after) == true;

        else if (__x_x__xx______x_xxxxxx == ______x_x_x_x__x_x___x_x.__xx_x___xx_x__xxx_x__x_) return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___._x_xx_____xx____xxxxxxx(before) == true
                && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___._x_xx_____xx____xxxxxxx(after) == false;
        else if (__x_x__xx______x_xxxxxx == ______x_x_x_x__x_x___x_x._x_____xx____xx_x_x_x__x) return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___._x_xx_____xx____xxxxxxx(before) == false
                && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___._x_xx_____xx____xxxxxxx(after) == true;

        else return false;
     }
    /// <summary>
    /// Widens the check above when it fails. Two of the directions also accept a position where a
    /// third test fails on both sides. The other two accept before passing and after failing the
    /// first test, whichever of the two was asked.
    /// </summary>
    public bool _xx__x__xx_xxxxxx___x__x(_____xx___xxxxxxx_x_xx__ _x__xx___xxxxx_x___xxxxx, ______x_x_x_x__x_x___x_x ___x____x_x__xxxx_x_x_x) {
       if(_x_xxxx__xxx_xxx_x_x_x__(_x__xx___xxxxx_x___xxxxx, ___x____x_x__xxxx_x_x_x)) return true;
       WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(_xx_xxxxxxx__x___x___x_.__x_xxxxx_x_x__xx___x_x_(_x__xx___xxxxx_x___xxxxx.__xx____xx______x__x____) ,_x__xx___xxxxx_x___xxxxx._xx_xx_xx_xx_xx_x__x_,out var before, out var after);
       if (___x____x_x__xxxx_x_x_x == ______x_x_x_x__x_x___x_x.__xx_x___xx_x__xxx_x__x_ || ___x____x_x__xxxx_x_x_x == ______x_x_x_x__x_x___x_x._x_____xx____xx_x_x_x__x) {
          return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(before) == false && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(after) == false;
       } else if (___x____x_x__xxxx_x_x_x == ______x_x_x_x__x_x___x_x._x_xxxx_x_xx_x_x_x_x_ || ___x____x_x__xxxx_x_x_x == ______x_x_x_x__x_x___x_x._xxxxxxxx__x_xx_x___x___) {
          return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) == true && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after) == false;
       } else return false;
    }
}
