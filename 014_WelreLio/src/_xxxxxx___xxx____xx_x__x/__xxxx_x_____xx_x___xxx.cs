/*
 * Holds a list of batch items and a Guid-to-int map, plus a writable static integer starting at
 * 100.
 */
using System.Collections.Generic;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class __xxxx_x_____xx_x___xxx
    {
        public List<WelreLio.Common.BatchItem> ___xx__xx____xx_x_x__x_ { get; set; }
        public Dictionary<System.Guid, int> _xxxx_x_xxx_x_xx__x_x { get; set; }

        public static int ____x____x____xx_ = 100;
    }
}
