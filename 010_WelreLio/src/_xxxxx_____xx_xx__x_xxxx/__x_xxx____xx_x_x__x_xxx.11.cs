/*
 * Looks up an entry derived from a field and the given item, and creates one only when the lookup
 * returns null. It also declares two void handler delegates, one taking a status value and one a
 * string name.
 */
namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        public void __x__xx_xx______xx_x_x__(WelreLio.___xx_xxx_________xx_x__.__x_x__xx__xxxxxx_xx._x_xxxxxx___x____x__x_ item)
        {
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____xx__x____x__x_x_x__ entry =
                _xxxxx_xxx_x__x__x__x__x(WelreLio.___xx_xxx_________xx_x__.__x_x__xx__xxxxxx_xx.________xxx_____x_x_x__x(__x_x_xxxx_xxx_xx__x_xx, item));
            if (entry is null)
            {
                entry = WelreLio.___xx_xxx_________xx_x__.__x_x__xx__xxxxxx_xx._x__x__xx_x___x_x____xx_(__x_x_xxxx_xxx_xx__x_xx, item);
                // The new entry is handed on only in the null branch, so an entry the lookup
                // already returned is never passed here again.
                __xxxx__x__xxx___x__xx__(entry);
            }
        }

        public delegate void UpdateTabBrainStatusHandler(_xx_____xxxx_x_xx__xx status);

        public delegate void UpdateTabNameHandler(string name);
    }
}
