/*
 * Keeps a running tally per flag kind: each applied flag adds one when its boolean is true and
 * subtracts one otherwise, and a kind is active only while its tally is above zero.
 */
using System.Collections.Generic;
using _xxxxx____x_x_x___xx_xx_ = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxxxx____x_x_x___xx_xx_;
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class FlagCounter
    {
        private Dictionary<__xxxx_x__x_xxxx____x___, int> _counts = new Dictionary<__xxxx_x__x_xxxx____x___, int>();
        public void Apply(____x_x__x_x__xxxx_xxx_x flag)
        {
            if (!_counts.ContainsKey(flag.___x_x_xxx__xxx_xxx_xx_x))
            {
                _counts[flag.___x_x_xxx__xxx_xxx_xx_x] = 0;
            }
            // An unseen kind starts at zero, so a first false flag takes it to -1, and a later
            // true flag only brings it back to 0, which is still inactive.
            _counts[flag.___x_x_xxx__xxx_xxx_xx_x] += flag.__xx_xx__xx_____xx_ ? 1 : -1;
        }
        public bool IsActive(__xxxx_x__x_xxxx____x___ kind)
        {
            return _counts.ContainsKey(kind) && _counts[kind] > 0;
        }
        public void Clear()
        {
            _counts.Clear();
        }
    }
}
