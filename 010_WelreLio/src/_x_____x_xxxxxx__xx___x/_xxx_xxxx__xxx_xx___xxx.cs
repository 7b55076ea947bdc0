/*
 * Carries settable options with no logic of its own: several flags, a string, an entity query and
 * a sync job type. Any combination of values can be assigned, and nothing here checks the values
 * against each other.
 */
namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public class _xxx_xxxx__xxx_xx___xxx
    {
        public bool _xx_____xxx_xx__x_x____ { get; set; }

        public string _xx__x_xx__xxxx_x__xx__x { get; set; }

        public bool _xx_____xx_____x____x__  { get; set; }

        public bool _xxxxxxx_x_x__x_xx_xxx         { get; set; }
        public bool _x____x_x_x_x_xx_xx__         { get; set; }
        public WelreLio.Client.EntityQuery _xxx_x__xxxxxxxxxxxx___        { get; set; }

        public WelreLio.Client.SyncJobType _xxxx__x_____xxx_x__xx        { get; set; }

        public bool __xxxxxx_x_x__xx___x_x_                         { get; set; }
    }
}
