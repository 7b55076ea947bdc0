/*
 * Holds one search cache value, which may be null, alongside a settable timestamp.
 */
using WelreLio.____xx_x_xxxxx_xxxxx___;

namespace WelreLio.Search
{

    public class SearchCacheEntry
    {
        public _x__xx_xxx_xxxxxx__xx_? Value { get; set; }
        public System.DateTime Timestamp { get; set; }
    }
}
