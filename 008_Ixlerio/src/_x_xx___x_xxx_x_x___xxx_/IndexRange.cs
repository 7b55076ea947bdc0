using System;using System.Collections.Generic;
using _x_x_x_xx__x_x_xx___;
namespace Ixlerio._x_xx___x_xxx_x_x___xxx_{public class IndexRange{public readonly int StartIndex;public readonly int EndIndex;public readonly object Tag;public readonly string Text;public readonly List<Tuple<int,_____x_xxxxxx____x___xx_>>Entries;public IndexRange(int startIndex,int endIndex,object tag,string text,List<Tuple<int,_____x_xxxxxx____x___xx_>>entries){StartIndex=startIndex;EndIndex=endIndex;Tag=tag;Text=text;Entries=entries;}}}
