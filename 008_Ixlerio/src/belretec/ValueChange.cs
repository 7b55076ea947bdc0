/*
 * Records a change from a previous position to a current one, along with a name and a tag, in
 * fields fixed at construction.
 */
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using System. Threading;

namespace Ixlerio.belretec
{
    public class ValueChange
    {
        public readonly IxlerioDocPosition PreviousValue;
        public readonly IxlerioDocPosition CurrentValue;
        public readonly object Tag;
        public readonly string Name;

        /// <summary>
        /// Name comes before tag here, the reverse of ItemsChange's constructor, so check argument
        /// order when calling.
        /// </summary>
        public ValueChange(IxlerioDocPosition previousValue, IxlerioDocPosition currentValue, string name, object tag)
        {
            PreviousValue = previousValue;
            CurrentValue = currentValue;
            Name = name;
            Tag = tag;
        }
    }
}
