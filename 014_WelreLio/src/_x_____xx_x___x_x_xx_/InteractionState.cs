using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;

namespace WelreLio._x_____xx_x___x_x_xx_
{
	public class InteractionState
	{
		public _x_xx_xx_x__xx__xxxxx_x _x_xxxx_xx_x_x_xx_x__x__;

		public _xxx_xxxx__xx_xxx___x __xxxxx___xx___x___x_;

		public PointF _xx_xxx__x_x_x__x__x___x;

		public PointF __xx_____xxxxx___xx__x__;

		public DateTime _x_x_xxx___x___x_x_x_x_;

		public DateTime ___xxx___x_xxxxx_xxxx__x;

		public object ___x___x____xxxxxx_xx__;

		public object __x___x_x_x_______xx__x;

		public object ______x____xxxx_xx_x___;

		public bool ____xx____x___xxxxx__x;

		public bool _x__xx___x__x__x___x__xx;

		public InteractionState()
		{
		}

		public PointF __x_x_xxxx_xx_xx_xxx__xx
		{
			get
			{
				return __xx_____xxxxx___xx__x__;
			}
		}

		public override string ToString()
		{
			return Decode("´¥´@63", "ï`0o\u0084{E\u0015") + __xxxxx___xx___x___x_.ToString() + Decode("\u009E", "Í¿Ñ_î") + ((___x___x____xxxxxx_xx__ != null) ? ___x___x____xxxxxx_xx__.GetType().ToString() : Decode("¿\u00AD³\u008A", "")) + Decode("a", "`È,ø\u009C\u008AÕ{6LÄ3") + ((__x___x_x_x_______xx__x != null) ? __x___x_x_x_______xx__x.GetType().ToString() : Decode("", "")) + Decode("xrKM", "ºo\u0081¬aù") + _x_x_x_xx__x___x____xxx_.ToString() + Decode("uv", "\u0001ûò_\u0011ÙçwÄ") + ____xx____x___xxxxx__x.ToString() + Decode("ÑÕ-'", "") + __xx_____xxxxx___xx__x__.X.ToString() + Decode("Ë", "àqÇÍ`ßÆ") + __xx_____xxxxx___xx__x__.Y.ToString() + Decode("", "Õ\u0094bZê\u0090") + _xx_xxx__x_x_x__x__x___x.X.ToString() + Decode("ú", "Îq×¾é") + _xx_xxx__x_x_x__x__x___x.Y.ToString() + Decode("ú", "");
		}

		public PointF ____x_xx_xxx_x___xxxxx_
		{
			get
			{
				return new PointF(__xx_____xxxxx___xx__x__.X - _xx_xxx__x_x_x__x__x___x.X, __xx_____xxxxx___xx__x__.Y - _xx_xxx__x_x_x__x__x___x.Y);
			}
		}

		public double _x_x_x_xx__x___x____xxx_
		{
			get
			{
				return ___xxx___x_xxxxx_xxxx__x.Subtract(_x_x_xxx___x___x_x_x_x_).TotalMilliseconds;
			}
		}

		public InteractionState(InteractionState source)
		{
			if (source == null)
			{
				return;
			}
			_xx_xxx__x_x_x__x__x___x = source._xx_xxx__x_x_x__x__x___x;
			___x___x____xxxxxx_xx__ = source.___x___x____xxxxxx_xx__;
			_x_x_xxx___x___x_x_x_x_ = source._x_x_xxx___x___x_x_x_x_;
			__xxxxx___xx___x___x_ = source.__xxxxx___xx___x___x_;
			_x__xx___x__x__x___x__xx = source._x__xx___x__x__x___x__xx;
			_x_xxxx_xx_x_x_xx_x__x__ = source._x_xxxx_xx_x_x_xx_x__x__;
		}

		public static InteractionState _x_x_xxxxx_x_xxx___xx_(InteractionState source)
		{
			return new InteractionState(source)
			{
				__x___x_x_x_______xx__x = source.__x___x_x_x_______xx__x,
				___xxx___x_xxxxx_xxxx__x = source.___xxx___x_xxxxx_xxxx__x,
				____xx____x___xxxxx__x = source.____xx____x___xxxxx__x,
				__xx_____xxxxx___xx__x__ = source.__xx_____xxxxx___xx__x__,
				______x____xxxx_xx_x___ = source.______x____xxxx_xx_x___
			};
		}

		public bool __x___x_x_xxx____xx_xx_
		{
			get;
			set;
		}

		public Dictionary<string, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xxxxxx____xx____xxx__> ___x_xx__xxxxx__x_xxx_
		{
			get;
			set;
		}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
