/*
 * Holds a start point and a latest point, two timestamps, several object references and flags, and
 * a dictionary. Getters derive the offset from start to latest point and the time between the
 * timestamps. The copy constructor copies part of the state, and the static
 * _xx__xx_x__xx____x___xx sets the remaining fields on top. ToString joins the main values with
 * decoded labels.
 */
using WelreLio._____x__x__x__xxx_______;
using WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___;
using WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__;
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio._x__xx________xx___x___x
{
	public class _x___xxx__x___x_x_x_x_x
	{
		public System.Collections.Generic.Dictionary<string, __xxxx___x_xx___x_xx_xx_._x__x__x__x____x__xx__> __x___xxx__x___x_x_ {get;set;}
		public _xx_xx__xx_x___xx_______ _x__xx____xx__xxxxx__xx_;
		public PointF ____x__x__xx_xxx__xxxxx;
		public PointF ___xx__x_x__x_xx_xxxxxx { get;set;}
		public PointF __x__xxxxxxx___xx_xx__x {
			get{
				return ___xx__x_x__x_xx_xxxxxx;
			}
		}
		/// <summary>
		/// This is the latest point minus the start point: a start of (2,3) and a latest point of
		/// (7,1) give (5,-2).
		/// </summary>
		public PointF _xxx_xxx_x__xx_x_xxxxx_ { get{ return new PointF(___xx__x_x__x_xx_xxxxxx.X - ____x__x__xx_xxx__xxxxx.X, ___xx__x_x__x_xx_xxxxxx.Y - ____x__x__xx_xxx__xxxxx.Y);}}
		public DateTime _xx_x_xx_____x____xx_x_x;
		public DateTime ___xx___x_xxx_xx_x____xx;
		/// <summary>
		/// The second timestamp minus the first, in milliseconds. Timestamps 1.5 s apart give 1500,
		/// and the result is negative if the second timestamp is earlier.
		/// </summary>
		public double ____x_x_x__x__x_xx_xx_ { get{return ___xx___x_xxx_xx_x____xx.Subtract(_xx_x_xx_____x____xx_x_x).TotalMilliseconds;}}
		public bool _x_xx_xx__xx_x_xx_x_xx {get;set;}
		public object __x__xx_xxxxxx__xxx___x;
		public object ___x_____x_xx_x___xxxx_x;
		public _x____x_x___x_xx__xx__x ____xx_x___x_xx___xxx;
		public object __xxxxxx_xxxxxx___xxxxx_;
		public bool __xxxxxx______xx_xxxx_x_;
		public bool _x_xxxxxx_xxx__x_x_____;
		private static string Decode( string text, string key) { char a = (char)(key[0] + key[1] + key[2] + key[3]); char[] b = text.ToCharArray(); for (int i = 0; i < b.Length; i++){b[i] = (char)(b[i] ^ (a + i * 7) % 255);}return new string(b);}
		
		public _x___xxx__x___x_x_x_x_x()
		{
		}

		/// <summary>
		/// Copies six fields, and a null source leaves every field at its default. The dictionary,
		/// ___x_____x_xx_x___xxxx_x, the second timestamp, the latest point,
		/// __xxxxxx_xxxxxx___xxxxx_ and two flags are not copied here.
		/// </summary>
		public _x___xxx__x___x_x_x_x_x(_x___xxx__x___x_x_x_x_x source)
		{
			if(source == null)
			{
				return;
			}
			
			____x__x__xx_xxx__xxxxx = source.____x__x__xx_xxx__xxxxx;
			__x__xx_xxxxxx__xxx___x = source.__x__xx_xxxxxx__xxx___x;
			_xx_x_xx_____x____xx_x_x = source._xx_x_xx_____x____xx_x_x;
			____xx_x___x_xx___xxx = source.____xx_x___x_xx___xxx;
			_x_xxxxxx_xxx__x_x_____ = source._x_xxxxxx_xxx__x_x_____;
			_x__xx____xx__xxxxx__xx_ = source._x__xx____xx__xxxxx__xx_;
		}
		
		/// <summary>
		/// Runs the copy constructor and then sets five more fields, so only the dictionary and
		/// _x_xx_xx__xx_x_xx_x_xx keep their defaults of null and false. The object-typed fields
		/// refer to the same instances as those in source. Unlike the constructor, this method
		/// needs a non-null source.
		/// </summary>
		public static _x___xxx__x___x_x_x_x_x _xx__xx_x__xx____x___xx( _x___xxx__x___x_x_x_x_x source)
		{
			return new _x___xxx__x___x_x_x_x_x(source)
			{
			    ___x_____x_xx_x___xxxx_x = source.___x_____x_xx_x___xxxx_x,
			    ___xx___x_xxx_xx_x____xx = source.___xx___x_xxx_xx_x____xx,
			    __xxxxxx______xx_xxxx_x_ = source.__xxxxxx______xx_xxxx_x_,
			    ___xx__x_x__x_xx_xxxxxx = source.___xx__x_x__x_xx_xxxxxx,
			    __xxxxxx_xxxxxx___xxxxx_ = source.__xxxxxx_xxxxxx___xxxxx_
			};
		}
		
		public override string ToString()
		{
			// Both object fields are null-checked and shown either by runtime type name or by a
			// decoded placeholder. The elapsed time, __xxxxxx______xx_xxxx_x_, the latest point
			// and then the start point follow in that order.
			return Decode("", "Jß:Ù¾5") + ____xx_x___x_xx___xxx.ToString() + Decode(".", "\u0096nI¿©\u0089Àøhe") + (__x__xx_xxxxxx__xxx___x != null ? __x__xx_xxxxxx__xxx___x.GetType().ToString() : Decode("", "\u009Dpnmr")) + Decode("a", "â\u000Fzá#1ò\u001AÝ") + (___x_____x_xx_x___xxxx_x != null ? ___x_____x_xx_x___xxxx_x.GetType().ToString() : Decode("W5+\"", ")7I\u008F»Ùm")) + Decode("", "q½q{«pI[æ\u009594") + ____x_x_x__x__x_xx_xx_.ToString() + Decode(" \u0001", "L|ég\u0094è") + __xxxxxx______xx_xxxx_x_.ToString() + Decode("ÂÄÝ×", "") + ___xx__x_x__x_xx_xxxxxx.X.ToString() + Decode("3", "2Òi°6[PC'") + ___xx__x_x__x_xx_xxxxxx.Y.ToString() + Decode("", "\u0096\rI¿?cSÞ") + ____x__x__xx_xxx__xxxxx.X.ToString() + Decode("\u0090", "") + ____x__x__xx_xxx__xxxxx.Y.ToString() + Decode("I", "");
		}
	}
}
