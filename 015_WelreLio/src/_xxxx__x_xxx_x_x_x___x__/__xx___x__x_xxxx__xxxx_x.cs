/*
 * Holds a copy of a source object's position, size and three other fields, and turns each tab in
 * the source's list into a SearchTabState in its own list. Reading the overridden list property
 * always throws and setting it does nothing, so the copied tabs can be reached only through the
 * SearchTabState list.
 */
using System;
using System.Collections.Generic;
using WelreLio._xx_x_____x___x;
using WelreLio._xx_x____xx__x___x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    /// <summary>
    /// The new Brain object describe quite many option. This object keep a copy of those option.
    /// </summary>
    public class __xx___x__x_xxxx__xxxx_x : __x_x_x___xxx_x____xx_
    {
        public override List<____x_xx___xxxxx___x__x> ___x_x__x__xx_x_xxxx_xx
		{
			get
			{
				throw new InvalidOperationException(Decode("½\u0091\u0095\u00ADrl`~Q\tQE[e\"<.A\t\u001F\u0006\u0011íèóûÌÂ\u008EÁÓã\u009C°´¶\u0082º\u009D\u0095gefKkGYQ\u0015", "ñ7\u0098(þµ"));
			}
			set
			{

			}
		}

		/// <summary>
		/// Works the same way as the panel's Decode: a seed summed from four key characters, XORed
		/// with (seed + i*7) % 255 per character.
		/// </summary>
		static string Decode(string text, string key)
		{
			char h = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((h + i * 7) % 255));
			}
			return new string(chars);
		}

        public List<SearchTabState> ____xxxx__xx____x_____x
        {
            get;
            set;
        }

        public __xx___x__x_xxxx__xxxx_x(__x_x_x___xxx_x____xx_ source) : base()
        {
			X = source.X;
			Y = source.Y;
			Width = source.Width;
			Height = source.Height;
			___x_x__x__xx_x_xxxx_xx = null;
			_____xxx_xx__x_x_x__xx__ = source._____xxx_xx__x_x_x__xx__;
			_xxxxx_x_xxxxxxx____ = source._xxxxx_x_xxxxxxx____;
			_xxx_x_x________x_x__x__ = source._xxx_x_x________x_x__x__;

            this.____xxxx__xx____x_____x = new List<SearchTabState>();
            // Keeps the source's tab order, one SearchTabState per tab; the source's tab list must
            // not be null, or the loop throws.
            foreach (____x_xx___xxxxx___x__x tab in source.___x_x__x__xx_x_xxxx_xx)
                this.____xxxx__xx____x_____x.Add(new SearchTabState(tab));
        }
    }
}
