/*
 * Describes a four-point shape. Setup calls the inherited ___xxx_xxxxx_xxx_x____xx and accepts
 * exactly four points. It passes each coordinate to __x__xxx_x__x_x_xx_xxxx and derives the
 * axis-aligned rectangle that the ____xx_x___x_____xxxxx_ override returns. It also copies three
 * values from the context. Drawing passes two of those values and the corners to a context member.
 * When the inherited flag __x___xx_x_xxx_xxxxxx is set, it repeats the call with different
 * arguments.
 */
using System;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio;
using CoreFx.System.Drawing;
using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__
{
	public sealed class _x_xxxx______xx_____xxx_ : _x__xxx_x__x_xx_x_ {
		private static string Decode( string text, string key) { char a = (char)(key[0] + key[1] + key[2] + key[3]); char[] b = text.ToCharArray(); for (int i = 0; i < b.Length; i++){b[i] = (char)(b[i] ^ (a + i * 7) % 255);}return new string(b);}
		public static int ___xx_xx_x_xxx__x_xxx_xx;
		PointF[] corners;
		RectangleF bounds;

		public override void _x__x__x____xxxxx_xxx__x () {
			__x_x_xxx____x_____x_xx_._x__xx__________xx______._xx_xxxx__xxxxxx_x_xxx(this);
		}

		public _x_xxxx______xx_____xxx_ () {
			___xx_xx_x_xxx__x_xxx_xx ++;
		}

		public sealed override RectangleF ____xx_x___x_____xxxxx_ { get { return bounds; } }

		public void ____x_x_xx__xxxx (_xxx_xx_xxx_xxx__x__xx__ context, PointF[] points ) { 
			___xxx_xxxxx_xxx_x____xx ();
			corners = points;
			// Any count other than four throws, and a null array fails when Length is read.
			if(points.Length != 4) { throw new ArgumentException ( Decode( "", "")); }

			for ( int i = 0; i < points.Length; i ++) {
				__x__xxx_x__x_x_xx_xxxx ( Decode( "ÀØ×«¸ý\u0082", "\u0099D\"°Ýöy(5)"), points[i].X ); 
				__x__xxx_x__x_x_xx_xxxx ( Decode( "", "\u001C@Ü¡Ïaáû¹ã\u0016"), points[i].Y ); 
			}

			float minX = _x_x__x___x_xx__xx__xxxx.__x_x_xxxxx__xx_x___x_( points[0].X, points[1].X, points[2].X, points[3].X);
			float minY = _x_x__x___x_xx__xx__xxxx.__x_x_xxxxx__xx_x___x_( points[0].Y, points[1].Y, points[2].Y, points[3].Y);
			float maxX = _x_x__x___x_xx__xx__xxxx.______xxx_x__xxx___xxx( points[0].X, points[1].X, points[2].X, points[3].X);
			float maxY = _x_x__x___x_xx__xx__xxxx.______xxx_x__xxx___xxx( points[0].Y, points[1].Y, points[2].Y, points[3].Y);

			// If the helpers return the smallest and largest of their four arguments, the corners
			// (1,2), (5,0), (4,6) and (0,3) give a rectangle at (0,0) that is 5 wide and 6 high.
			bounds = new RectangleF( minX, minY, maxX - minX, maxY - minY );

			__xx__xxxx_xx_x_xxxxxxx_ = context;
			_xxx_____x_xx__xx_xxxx_ = context.__x__xxx_xx_xxxx____xx__;
			_x___x__x_xx_xxx_x_x_xx = context._x__xxx__xx_x_x_x__x__xx;
			_xx____x__x___x__xx_x__ = context.__xxx__x_x_______xx__x_;
		}

		public override void __xxxx__xx____x_x___xxx () {
			__xx__xxxx_xx_x_xxxxxxx_ ._____x__xxxxxx_____x____.__xxxxx_xxx_x_x_xx_xxxxx(_x___x__x_xx_xxx_x_x_xx, _xx____x__x___x__xx_x__, corners, false, 0f);
			if ( __x___xx_x_xxx_xxxxxx ) {
				// The second call passes true, and its value is the stored value times 1.3, with a
				// floor of 1.25: 0.5 gives 1.25 and 2 gives 2.6.
				__xx__xxxx_xx_x_xxxxxxx_ ._____x__xxxxxx_____x____.__xxxxx_xxx_x_x_xx_xxxxx( ___x_x___xxxx_xxxx__xx, Math.Max(_xx____x__x___x__xx_x__ * 1.3f, 1.25f), corners, true, _xx___x__xxx__x__xxx_xx());
			}
		}
	}
}
