/*
 * Builds a window state from a base window state by copying its fields and converting each source
 * tab into an ExtendedTabState kept in ExtendedTabs. The inherited tab-list property is
 * overridden: reading it throws and writing it does nothing. Tab data therefore lives only in
 * ExtendedTabs. DecodeString produces the exception message at run time.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public class ExtendedWindowState : _x_x__x_xx____xx___xx_x
	{
		public System.Collections.Generic.List<ExtendedTabState> ExtendedTabs
		{
			get;
			set;
		}

		public override System.Collections.Generic.List<_xx_xxxxx_x_____xxxx_x> __xxx___xx__xx_x_x_xx__
		{
			get
			{
				// Any code that reads the tab list through the base type fails here, so callers
				// must read ExtendedTabs instead.
				throw new System.InvalidOperationException(ExtendedWindowState.DecodeString("ØòøòÜÎÂØ·ë³«\u0085Ç\u0080\u009A\u0088$jbiLNMT^//q,0F;\u0015\u0017ëíÇþðÁÃÄéµ©»³ó", "Ä¾\u008Fy³G"));
			}
			// The assigned value is discarded, so the null assignment in the constructor has no
			// effect.
			set
			{
			}
		}

		public ExtendedWindowState(_x_x__x_xx____xx___xx_x source)
		{
			this.__xx_xxxx_x_x_xxx_x_x_x = source.__xx_xxxx_x_x_xxx_x_x_x;
			this.___xx_x___x_xxx_x_x__xx = source.___xx_x___x_xxx_x_x__xx;
			this.__x___xx_x_xxx___xxx___x = source.__x___xx_x_xxx___xxx___x;
			this._xx___xx_xx_x_x_xxxx__xx = source._xx___xx_xx_x_x_xxxx__xx;
			this.__xxx___xx__xx_x_x_xx__ = null;
			this._xx_x__xxxxxx__x_x__x___ = source._xx_x__xxxxxx__x_x__x___;
			this.__xxx__x_xx_x_x____x_x = source.__xxx__x_xx_x_x____x_x;
			this.___xx______xxx__xx__x_ = source.___xx______xxx__xx__x_;
			this.ExtendedTabs = new System.Collections.Generic.List<ExtendedTabState>();
			// Source order is kept, and an empty source list gives an empty ExtendedTabs.
			foreach (_xx_xxxxx_x_____xxxx_x current in source.__xxx___xx__xx_x_x_xx__)
			{
				this.ExtendedTabs.Add(new ExtendedTabState(current));
			}
		}

		/// <summary>
		/// Derives a seed from the sum of the first four key characters, so a key shorter than four
		/// characters throws. It then XORs character i with (seed + 7i) % 255. For example, a seed
		/// of 400 gives masks of 145 at i = 0 and 152 at i = 1.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
