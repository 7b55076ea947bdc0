/*
 * Records a start and end range with its text, an untyped tag and integer-keyed items, all fixed
 * at construction.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public class SpanInfo
    {
        public readonly int Start;
        public readonly int End;
        public readonly object Tag;
        public readonly string Text;
        public readonly List<Tuple<int, _x__x_x_____xxxx_xx_x_x_>> Items;

        public SpanInfo(int start, int end, object tag, string text, List<Tuple<int, _x__x_x_____xxxx_xx_x_x_>> items)
        {
            Start = start;
            End = end;
            Tag = tag;
            Text = text;
            // The list is stored by reference, so the caller's later changes to it stay visible
            // here.
            Items = items;
        }
    }
}
