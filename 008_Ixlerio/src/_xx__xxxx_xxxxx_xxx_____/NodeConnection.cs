/*
 * Holds one directed link between two values of the same type, plus a label and an untyped tag,
 * all fixed once constructed.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    public class NodeConnection
    {
        public readonly ____xxx_xx__x_x__xxx____ Source;
        public readonly ____xxx_xx__x_x__xxx____ Target;
        public readonly object Tag;
        public readonly string Label;
        /// <summary>
        /// Arguments are stored as given, with no null checks.
        /// </summary>
        public NodeConnection(____xxx_xx__x_x__xxx____ source, ____xxx_xx__x_x__xxx____ target, string label, object tag)
        {
            Source = source;
            Target = target;
            Label = label;
            Tag = tag;
        }
    }
}
