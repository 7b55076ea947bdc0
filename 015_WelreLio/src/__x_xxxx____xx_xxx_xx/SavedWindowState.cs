/*
 * Captures a window's state with its tabs held as SavedTabState objects. The constructor copies
 * the scalar settings from a live __x___x____xx_xxx__xxxxx and wraps each entry of the source's
 * ____xxx_xxx______x_x_xxx list into SavedTabs. The inherited list property is overridden so that
 * reading it throws and writing it is ignored, which leaves SavedTabs as the only readable tab
 * list.
 */
using CalsaVia;
using System;
using System.Collections.Generic;
using WelreLio.Data;
using WelreLio.Data.Models;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	using static MyExtensions;

	public class SavedWindowState : __x___x____xx_xxx__xxxxx
	{
		public override List<_x_x_x_____x___xx_x_x__x> ____xxx_xxx______x_x_xxx
		{
			get { throw new InvalidOperationException(DecodeString("\u0085¹½µ\u0099\u0095\u008Ffy1ymC\rZT6i1'.\t\u0005\u0010\u001Bãäê¶éË\u008BäØ¬®ª\u0082µ\u008D\u008E\u009E\u008FSsoay\r", "\u0014\u009D}¢")); }
			set { }
		}

		/// <summary>
		/// XORs each char with (seed + 7 * i) % 255, where seed is the sum of the key's first four
		/// chars, so the key needs at least four chars. With a seed of 300 the masks for i = 0, 1,
		/// 2 are 45, 52 and 59. Applying it twice with the same key restores the text.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new String(chars);
		}
		public List<SavedTabState> SavedTabs
		{
			get;
			set;
		}
		public SavedWindowState(__x___x____xx_xxx__xxxxx source)
		{
			_x__xxxxx_xxx_xx__xx__xx = source._x__xxxxx_xxx_xx__xx__xx;
			_xx__xxxxxx_xxxxx____ = source._xx__xxxxxx_xxxxx____;
			_x_x_xx__xxxxx_xxxx__xxx = source._x_x_xx__xxxxx_xxxx__xxx;
			_x__xx____x_xx_____x_ = source._x__xx____x_xx_____x_;
			____xxx_xxx______x_x_xxx = null;
			_xxxx_x_x_xxx_____xx_xxx = source._xxxx_x_x_xxx_____xx_xxx;
			____xxxxxxxx__xx_x_____x = source.____xxxxxxxx__xx_x_____x;
			___xxx__xx_xx_x___xxxxx_ = source.___xxx__xx_xx_x___xxxxx_;
			// The list is rebuilt from the source, one SavedTabState per tab and in the source's
			// order.
			SavedTabs = new List<SavedTabState>();
			foreach (_x_x_x_____x___xx_x_x__x tab in source.____xxx_xxx______x_x_xxx)
			{
				SavedTabs.Add(new SavedTabState(tab));
			}
		}
	}
}
