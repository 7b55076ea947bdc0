/*
 * Holds an image, a target rectangle and a boolean option, and passes them to a member of a
 * context object when drawn. The setup method refuses one particular image value and passes each
 * rectangle coordinate, with a decoded label, to the inherited __x__xxx_x__x_x_xx_xxxx. It then
 * stores the context and copies three values from it. The draw override reads these stored fields,
 * so setup has to run before drawing. Every construction increments a static counter that all
 * instances share.
 */
using System;
using WelreLio._____x__x__x__xxx_______;
using WelreLio;
using CoreFx.System.Drawing;
using WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___;

namespace WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__
{
	public class __x_x_xx_____xx_x__x_ : _x__xxx_x__x_xx_x_ {
		/// <summary>
		/// Each character is XORed with (a + 7·i) % 255, where a is the sum of the key's first four
		/// characters. With a = 10, character 0 is XORed with 10 and character 1 with 17.
		/// </summary>
		private static string Decode( string text, string key) { char a = (char)(key[0] + key[1] + key[2] + key[3]); char[] b = text.ToCharArray(); for (int i = 0; i < b.Length; i++){b[i] = (char)(b[i] ^ (a + i * 7) % 255);}return new string(b);}
		WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x image;
		public RectangleF _x_x___x_x___x_xx___x___ { get; set; }
		public override RectangleF ____xx_x___x_____xxxxx_ { get { return _x_x___x_x___x_xx___x___; } }
		bool option;
		public static int _____x__xx_xx___x__x__xx;

		public override void _x__x__x____xxxxx_xxx__x () {
			__x_x_xxx____x_____x_xx_.____xx__xxxx_x__x__x__x_._xx_xxxx__xxxxxx_x_xxx(this);
		}

		public __x_x_xx_____xx_x__x_ () {
			_____x__xx_xx___x__x__xx ++;
		}

		public void _x_x___x______x____x_xx ( _xxx_xx_xxx_xxx__x__xx__ context, WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x imageValue, RectangleF rect, bool optionValue ) {
			// The exception is thrown before the coordinate calls or any assignment, so a refused
			// call leaves the earlier rectangle, image and option as they were.
			if(imageValue.Equals(WelreLio._x__xx________xx___x___x._x__x___xx__xx___xx___.__xxxxx___x_x_x____x_x_x.___x_x_xx___xxx___xx__)) {
				throw new ArgumentException(Decode( "\0=69\0'\u0016\u0003¡ëîøóËß\u0092Û¥ç«¸¬\u0097\u0093ß", ""));
			}
			
			__x__xxx_x__x_x_xx_xxxx(Decode( "I'*$60\u0002\0\u0016TÙ", "»ÁçÕ^¦äÕèÄ"), rect.X);
			__x__xxx_x__x_x_xx_xxxx(Decode( "YWZ4& 20\u0006D(", "\u0011yt,õ(\u0002¬Zn"), rect.Y);
			__x__xxx_x__x_x_xx_xxxx(Decode( "\u008Ccn`zLN\\R\u0010\u0012%7.\t", ""), rect.Width);
			__x__xxx_x__x_x_xx_xxxx(Decode( "ÜÐß·«¿¿³\u0083Ã¼\u009Ejmyl", "3ùé\u0097\u0003¹I."), rect.Height);

			__xx__xxxx_xx_x_xxxxxxx_ = context;
			_x_x___x_x___x_xx___x___ = rect;
			_xxx_____x_xx__xx_xxxx_ = context.__x__xxx_xx_xxxx____xx__;
			_x___x__x_xx_xxx_x_x_xx = context._x__xxx__xx_x_x_x__x__xx;
			_xx____x__x___x__xx_x__ = context.__xxx__x_x_______xx__x_;
			image = imageValue;
			option = optionValue;
			
		}

		public override void __xxxx__xx____x_x___xxx () {
			// The context value is divided by 255f before it is passed on: 255 becomes 1.0 and 51
			// becomes 0.2.
			__xx__xxxx_xx_x_xxxxxxx_._____x__xxxxxx_____x____._x_xxx_xx_xx_x__x___(image, _x_x___x_x___x_xx___x___, _xxx_____x_xx__xx_xxxx_._xxxxx_xx________xx_x_x / 255f, option);
		}
	}
}
