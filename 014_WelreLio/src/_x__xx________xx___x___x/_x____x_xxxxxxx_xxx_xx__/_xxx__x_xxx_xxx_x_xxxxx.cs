/*
 * Describes a circle by its centre and radius. Setup calls the inherited ___xxx_xxxxx_xxx_x____xx
 * and passes both centre coordinates and the radius to __x__xxx_x__x_x_xx_xxxx. It keeps the
 * square that encloses the circle as the bounds and copies three values from the context. Drawing
 * hands those three values, the centre and the radius to a context member.
 */
using WelreLio._____x__x__x__xxx_______;
using CoreFx.System.Drawing;

namespace WelreLio._x__xx________xx___x___x._x____x_xxxxxxx_xxx_xx__
{
	public sealed class _xxx__x_xxx_xxx_x_xxxxx : _x__xxx_x__x_xx_x_ {
		private static string Decode( string text, string key) { char a = (char)(key[0] + key[1] + key[2] + key[3]); char[] b = text.ToCharArray(); for (int i = 0; i < b.Length; i++){b[i] = (char)(b[i] ^ (a + i * 7) % 255);}return new string(b);}
		public static int _x___x___xx_xxx_____;

		PointF center;
		float radius;
		RectangleF bounds;

		public override void _x__x__x____xxxxx_xxx__x () {
			__x_x_xxx____x_____x_xx_._xx_x_______x__x__xx____._xx_xxxx__xxxxxx_x_xxx(this);
		}

		public _xxx__x_xxx_xxx_x_xxxxx () {
			_x___x___xx_xxx_____ ++;
		}

		public override RectangleF ____xx_x___x_____xxxxx_ { get { return bounds; } }

		public void _xxx___x_xx____x___xx_xx (_xxx_xx_xxx_xxx__x__xx__ context, PointF centerPoint, float circleRadius ) {
			___xxx_xxxxx_xxx_x____xx ();
			__x__xxx_x__x_x_xx_xxxx ( Decode( "$+;(\u0006\u0018_ ", "É2\nAú©\u001Aý·º"), centerPoint.X );
			__x__xxx_x__x_x_xx_xxxx ( Decode( "", "\u007Fé\u000Eæ"), centerPoint.Y );
			__x__xxx_x__x_x_xx_xxxx ( Decode( "", ""), circleRadius );
			center = centerPoint;
			radius = circleRadius;
			
			// The square reaches one radius out on each side of the centre. A centre of (10,4)
			// with radius 3 gives x 7, y 1, and a width and height of 6.
			bounds = new RectangleF ( centerPoint.X - circleRadius, centerPoint.Y - circleRadius, circleRadius * 2f, circleRadius * 2f );
			
			__xx__xxxx_xx_x_xxxxxxx_ = context;
			_xx____x__x___x__xx_x__ = context.__xxx__x_x_______xx__x_;
			_x___x__x_xx_xxx_x_x_xx = context._x__xxx__xx_x_x_x__x__xx;
			_xxx_____x_xx__xx_xxxx_ = context.__x__xxx_xx_xxxx____xx__;
		}
		
		public sealed override void __xxxx__xx____x_x___xxx () {
			__xx__xxxx_xx_x_xxxxxxx_._____x__xxxxxx_____x____._xxx___x__x_xxxxxx_xxxxx(_xxx_____x_xx__xx_xxxx_, _x___x__x_xx_xxx_x_x_xx, _xx____x__x___x__xx_x__, center, radius);
		}
	}
}
