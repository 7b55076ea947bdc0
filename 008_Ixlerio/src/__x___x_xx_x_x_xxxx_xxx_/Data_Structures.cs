/*
 * Declares two data holders whose fields are set once in their constructors and never reassigned:
 * Link ties a label and an arbitrary value to a pair of TextPosition endpoints, while Span does
 * the same for an integer Start/End range and also carries a list of entries.
 */
namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_
{
    public class Link
    {
        public readonly Ixlerio.TextModel.TextPosition From;
        public readonly Ixlerio.TextModel.TextPosition To;
        /// <summary>
        /// Typed as object, so readers must cast it back to whatever type the producer stored.
        /// </summary>
        public readonly object              Value;
        public readonly string              Label;

        public Link(Ixlerio.TextModel.TextPosition from, Ixlerio.TextModel.TextPosition to, string label, object value)
        {
            From = from;
            To = to;
            Label = label;
            Value = value;
        }
    }

    public class Span
    {
        public readonly int                                                               Start;
        public readonly int                                                               End;
        public readonly object                                                            Value;
        public readonly string                                                            Label;
        /// <summary>
        /// Readonly only prevents reassignment; the constructor stores the caller's list reference
        /// itself, so later changes to that list remain visible here.
        /// </summary>
        public readonly System.Collections.Generic.List<System.Tuple<int, _x__xxxxx_xxxxxx_xxx_x_>> Entries;

        public Span(int start, int end, object value, string label, System.Collections.Generic.List<System.Tuple<int, _x__xxxxx_xxxxxx_xxx_x_>> entries)
        {
            Start                     = start;
            End                     = end;
            Value                      = value;
            Label                     = label;
            Entries            = entries;
        }
    }
}
