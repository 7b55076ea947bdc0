/*
 * Holds a set of settable options with no logic of its own: five boolean flags, one string, an
 * entity query and a sync job type.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public class ____x__x_x_x_x_xxxxx_x_x {
        public bool __x_x___x____x_xx_xxx__ { get; set; }
        public string ___xxxx_x_xxx____xxxx_x_ { get; set; }
        public bool _x_xxx_xx_____x__x___x { get; set; }
        public bool _xx____xx___xxxxx__xx_x_ { get; set; }
        public bool ___x__xxx___x__x_x_xx_xx { get; set; }
        public WelreLio.Client.EntityQuery _xxxx____x___xx_x_x_x___ { get; set; }
        public WelreLio.Client.SyncJobType _x__x__xxx__xx_xx____xx_ { get; set; }
        public bool _xxx_x_xxxxx__xxxxx_x_x { get; set; }
    }
}
