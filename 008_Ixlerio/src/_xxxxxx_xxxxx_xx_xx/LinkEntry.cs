/*
 * Two plain data holders: LinkEntry joins a source and a target of the same type with a label and
 * a tag, and SpanEntry holds an integer start and end with text, a tag and integer-keyed items.
 * Each constructor stores its arguments unchanged in readonly fields.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._xxxxxx_xxxxx_xx_xx
{
    public class LinkEntry
    {
        public readonly __x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ Source;
        public readonly __x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ Target;
        public readonly object Tag;
        public readonly string Label;

        public LinkEntry(__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ source,
            __x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ target,
            string label, object tag)
        {
            this.Source = source;
            this.Target = target;
            this.Label = label;
            this.Tag = tag;
        }
    }

    public class SpanEntry
    {
        public readonly int Start;
        public readonly int End;
        public readonly object Tag;
        public readonly string Text;
        /// <summary>
        /// Readonly fixes only the reference: this is the caller's list, so changes to it show
        /// here.
        /// </summary>
        public readonly List<Tuple<int, ____x______x____x__xx>> Items;

        /// <summary>
        /// Nothing checks that start precedes end or that arguments are non-null.
        /// </summary>
        public SpanEntry(int start, int end,
            object tag, string text,
            List<Tuple<int, ____x______x____x__xx>> items)
        {
            this.Start = start;
            this.End = end;
            this.Tag = tag;
            this.Text = text;
            this.Items = items;
        }
    }
}
