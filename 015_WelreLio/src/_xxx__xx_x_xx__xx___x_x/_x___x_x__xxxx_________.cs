/*
 * Holds a copy of a _x___xxx_xxxxx_xx_xx_ in which the inherited item list is replaced by Tabs, a
 * list with one SearchTabState built per source item. The inherited list property is disabled.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_xxx__xx_xxxxx_____x;
using WelreLio._xxxxxxx_x_xxx_xx_x___;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class _x___x_x__xxxx_________ : _x___xxx_xxxxx_xx_xx_
    {
		public override List<_xx_xxx___x___xx_x_x_xx> _x__xx____x_xx__xxx___x_
		{
			get
			{
				// Reading the inherited list always throws, so callers must use Tabs.
				throw new InvalidOperationException(DecodeText("#\u001FçßçûÕÍÜ\u0096Ü¶®ò·\u008F\u0093Î\u0094\u008Ctg{zAEBP\u001C7%q\u000E>\n\u0004\u0010,ëçôøéöØÒÎ¤æ", ""));
			}
			set { }
		}

		public List<SearchTabState> Tabs { get; set; }

		public _x___x_x__xxxx_________(_x___xxx_xxxxx_xx_xx_ source)
		{
            _x__xxxxxxx_x_x_x__x__ = source._x__xxxxxxx_x_x_x__x__;
            ___xx_____xx__x__x = source.___xx_____xx__x__x;
            __xx_x__xxxxxxxx__x__xx = source.__xx_x__xxxxxxxx__x__xx;
            _____x_xxx__xxx__xxx_x_ = source._____x_xxx__xxx__xxx_x_;
            // This assignment goes through the empty overridden setter, so it has no effect.
            _x__xx____x_xx__xxx___x_ = null;
            _______xx_x_x___xx___ = source._______xx_x_x___xx___;
            _____xx_x_x___xxxx__xx_ = source._____xx_x_x___xxxx__xx_;
            _x_x____xxx_x_____x_ = source._x_x____xxx_x_____x_;
			Tabs = new List<SearchTabState>();
			// If source is itself of this type, reading its list here throws through the override
			// above.
			foreach (_xx_xxx___x___xx_x_x_xx item in source._x__xx____x_xx__xxx___x_)
			{
				Tabs.Add(new SearchTabState(item));
			}
		}

        /// <summary>
        /// Same masking as the helper in the popup class; for a given key it is its own inverse.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
