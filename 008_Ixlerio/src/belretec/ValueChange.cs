using Ixlerio._xx_xxx__x_x____x__xx_xx;
using System. Threading;

namespace Ixlerio.belretec
{
    public class ValueChange
    {
        public readonly __xxx__x_xxx__xxx__x___x PreviousValue;
        public readonly __xxx__x_xxx__xxx__x___x CurrentValue;
        public readonly object Tag;
        public readonly string Name;

        /// <summary>
        /// Name comes before tag here, the reverse of the ItemsChange constructor. Since tag is an
        /// object, swapped string arguments still compile.
        /// </summary>
        public ValueChange(__xxx__x_xxx__xxx__x___x previousValue, __xxx__x_xxx__xxx__x___x currentValue, string name, object tag)
        {
            PreviousValue = previousValue;
            CurrentValue = currentValue;
            Name = name;
            Tag = tag;
        }
    }
}
