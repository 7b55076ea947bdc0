using System.Collections.Generic;
using System.Text.Json;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___
{
    /// <summary>
    /// Keeps a running count per id, raised when an item's flag is set and lowered when it is cleared.
    /// </summary>
    public class __x_x__x__xxx_x_x_xxx_x {
        /// <summary>
        /// Counts can go negative when clears outnumber sets.
        /// </summary>
        Dictionary<____x__xxxx____xx___xx__, int> counts = new();

        public __x_x__x__xxx_x_x_xxx_x() {
        }

        public void __xxxx__xx____x_xx_x____(_x__x__xxxx_xx__xxxx_xxx item) {
            if (!counts.ContainsKey(item._xx__xxx_xxx_x_x__x____)) {
                counts[item._xx__xxx_xxx_x_x__x____] = 0;
            }
            counts[item._xx__xxx_xxx_x_x__x____] +=
                item._x______x_x_xxxxxx_xx___ ? 1 : -1;
        }

        public bool _____xxx__xxxx__xx__xx_(____x__xxxx____xx___xx__ id) {
            // Only a strictly positive count reports true, and unknown ids report false. For
            // example, set, set, clear leaves 1, so the result is true.
            return counts.ContainsKey(id) && counts[id] > 0;
        }

        public void _x________x_xx___x__x_x_() {
            counts.Clear();
        }
    }
}
