/*
 * Holds two kinds of immutable records: NodeLink joins a source and a target of the same node type
 * with a label and an opaque tag, and EntryGroup bundles two integers, a tag, text and a list of
 * integer-paired items, all set once by the constructor.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Translation
{
    public class NodeLink
    {
        public readonly Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ Source;
        public readonly Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ Target;
        public readonly object Tag;
        public readonly string Label;

        public NodeLink(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ source, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target, string label, object tag)
        {
            // No argument is checked, so nulls are stored as given.
            Source = source;
            Target = target;
            Label = label;
            Tag = tag;
        }
    }

    public class EntryGroup
    {
        public readonly int First;
        public readonly int Second;
        public readonly object Tag;
        public readonly string Text;
        /// <summary>
        /// Only the reference is readonly: the constructor keeps the caller's list itself, so later
        /// changes to that list show through here.
        /// </summary>
        public readonly List<Tuple<int, __x______xxx_x_x___x__x>> Items;

        public EntryGroup(int first, int second, object tag, string text, List<Tuple<int, __x______xxx_x_x___x__x>> items)
        {
            First = first;
            Second = second;
            Tag = tag;
            Text = text;
            Items = items;
        }
    }
}
