/*
 * Plain data holder whose public auto-properties carry five flags, one string, an EntityQuery and
 * a SyncJobType. It has no logic, so callers set and read every value directly.
 */
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xx_x_____x___x
{
    public class _xx__xxx_x__x_______xxxx
    {
        public bool __xxxx_x_____xxx_x__x__x { get; set; }

        public string __xx_x_xx_x_xxx__xxxxx_x { get; set; }

        public bool _x___x_x__xxx_x_x_x_xx_ { get; set; }

        public bool __xxxx__x_xx___x_x__x__ { get; set; }

        public bool _xx_xx_xx__xxxx_xx_x_ { get; set; }

        public WelreLio.Client.EntityQuery ___x__xxx__xx__xxxx_x_xx { get; set; }
        
        public WelreLio.Client.SyncJobType __xx____x__x___xx__x__ { get; set; }

        public bool __x__x___xxxxxx_x____x__ { get; set; }
    }
}
