/*
 * Immutable holder that pairs two values of the same type with a name and an arbitrary value; the
 * constructor sets every field once.
 */
using Ixlerio.__xxxx__xx__x_xxxxxx___;

namespace Ixlerio._x____x_x_xx_xxxx__xxxx
{
    public class BoundMember
    {
        public readonly __xxx_x___x__xxx__x_x_xx Function;

        public readonly __xxx_x___x__xxx__x_x_xx Self;

        public readonly object Value;

        public readonly string Name;

        /// <summary>
        /// Stores each argument as given, with no null or consistency checks.
        /// </summary>
        public BoundMember(__xxx_x___x__xxx__x_x_xx function, __xxx_x___x__xxx__x_x_xx self, string name, object value)
        {
            Function = function;
            Self = self;
            Name = name;
            Value = value;
        }
    }
}
