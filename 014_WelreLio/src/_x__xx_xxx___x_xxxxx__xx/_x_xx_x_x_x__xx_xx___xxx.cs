/*
 * Holds five values (a kind, an id, a name, a description and a state) that the constructor sets
 * together; every property keeps a public setter, so any of them can be replaced after
 * construction.
 */
namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class _x_xx_x_x_x__xx_xx___xxx
    {
        public _x_xx_x_x_x__xx_xx___xxx(
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xx__xxx__xxxx_x___ kind,
            System.Guid id, string name, string description,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___xx__xx_x_x__xxxx_____ state)
        {
            // Each argument is stored as given with no checks, so a null name or description stays
            // null and callers must handle it.
            __x_x__x_x_x_xx_x_____xx = kind;
            ____x_xxxx___xx_x____x = id;
            _xxx____x__x___xx__xx__x = name;
            _x_xx_xxxx_x__x__xx__xxx = description;
            __xx_x___x___x_x__x_x__x = state;
        }

        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_xx__xxx__xxxx_x___ __x_x__x_x_x_xx_x_____xx { get; set; }

        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___xx__xx_x_x__xxxx_____ __xx_x___x___x_x__x_x__x { get; set; }

        public string _xxx____x__x___xx__xx__x { get; set; }

        public string _x_xx_xxxx_x__x__xx__xxx { get; set; }

        public System.Guid ____x_xxxx___xx_x____x { get; set; }
    }
}
