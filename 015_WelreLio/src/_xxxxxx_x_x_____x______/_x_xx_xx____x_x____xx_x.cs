/*
 * Wraps a _xx_xx_______xxx___x_xxx_ by copying its scalar members from a source of that type and
 * rebuilding its list as SearchTabState objects. Reading the inherited list property throws
 * InvalidOperationException with a DecodeText message, and writing to it is ignored, so
 * ____xxx_xx__x_xxx_x_x_x_ is the only list this type carries.
 */
using System;
using WelreLio._x__x_x__._xx_xx;
using WelreLio._xxx_xxx___x_x_____xxx_;
using System.Collections.Generic;
using RightPanelTab = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class _x_xx_xx____x_x____xx_x : _xx_xx_______xxx___x_x_
    {
        public override List<____xx_x__xxxx_x___xx> __xxxx_xxx__xx____x_xxx_ { get => throw new InvalidOperationException (DecodeText ("n)-\r$<\r", "·OK\u0005®ÕJ")); set { } }
        public List<SearchTabState> ____xxx_xx__x_xxx_x_x_x_ { get; set; }

        public _x_xx_xx____x_x____xx_x(_xx_xx_______xxx___x_x_ source)
        {
            _x_xx_x________x_ = source._x_xx_x________x_;
            _______xxx______x_xxx_xx = source._______xxx______x_xxx_xx;
            _x_xx_x_x_x___xx_x_xx_x = source._x_xx_x_x_x___xx_x_xx_x;
            _xxxxx_xx_x_xxx_x___xx_x = source._xxxxx_xx_x_xxx_x___xx_x;
            // Goes through the overriding setter, which discards the value.
            __xxxx_xxx__xx____x_xxx_ = null;
            _x___xx_x__x_xx__xxxxx = source._x___xx_x__x_xx__xxxxx;
            __xx__xxx__x_____xx__xxx = source.__xx__xxx__x_____xx__xxx;
            ____xx_xxxxx_xx___x____x = source.____xx_xxxxx_xx___x____x;
            ____xxx_xx__x_xxx_x_x_x_ = new List<SearchTabState>();
            // Reads the source's own list, which the source's property returns. Each entry becomes
            // a new SearchTabState built from it, in the same order.
            foreach (var state in source.__xxxx_xxx__xx____x_xxx_)
            {
                ____xxx_xx__x_xxx_x_x_x_.Add(new SearchTabState(state));
            }
        }

        /// <summary>
        /// XORs each character at index i with (seed + 7·i) % 255, where the seed is the sum of
        /// key's first four characters. It is the same routine as in the popup panel.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string (chars);
        }
    }
}
