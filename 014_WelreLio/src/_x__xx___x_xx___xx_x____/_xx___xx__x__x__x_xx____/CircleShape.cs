/*
 * Holds a circle as a center and radius for a given owner, along with the square that encloses it.
 * Set must run before _x____x__x_xxx__xxx___x, because Set supplies the owner and the three owner
 * values that the later call passes along with center and radius.
 */
using CoreFx.System.Drawing;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx___x_xx___xx_x____._x__x_xx_x___x__xxx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx___x_xx___xx_x____._xx___xx__x__x__x_xx____
{
	public sealed class CircleShape : ______x__xx_x_xxxx_
	{
		/// <summary>
		/// Incremented on every construction and never decremented in this class, so it counts all
		/// instances ever created.
		/// </summary>
		public static int InstanceCount;

		private PointF center;

		private float radius;

		private RectangleF bounds;

		public override void _xx_xxxxx____xx___x_x()
		{
			________x_x___xx___xx_x._x_xxxxx__xx_xx______x.__x_x_x_xx_____xxxxx____(this);
		}

		public CircleShape()
		{
			InstanceCount++;
		}

		public override RectangleF _x___x_x__x______xxx__x_ => bounds;

		/// <summary>
		/// Calls _x_x____xxx_xxxx__x__xxx first, then passes each input to ___xxx_x_x_x__x_xxxx___x
		/// before storing any of them.
		/// </summary>
		public void Set(_x_xx_x_xx_xxxx___xx_ owner, PointF circleCenter, float circleRadius)
		{
			_x_x____xxx_xxxx__x__xxx();
			___xxx_x_x_x__x_xxxx___x(Decode("ÍÐÒ·¯£ö\u0087", "QØ¬×\u009B1}ÐóÙØúQô"), circleCenter.X);
			___xxx_x_x_x__x_xxxx___x(Decode("äëûèÆØ\u009Fá", "\u0085¤¤¸"), circleCenter.Y);
			___xxx_x_x_x__x_xxxx___x(Decode("\u0081\u009Bf`ed", ""), circleRadius);
			center = circleCenter;
			radius = circleRadius;
			// The bounding square extends one radius out from the center in every direction:
			// center (50,40) and radius 10 give X 40, Y 30, width and height 20.
			bounds = new RectangleF(circleCenter.X - circleRadius, circleCenter.Y - circleRadius, circleRadius * 2f, circleRadius * 2f);
			___x__xxx_xx__x__x__x_x = owner;
			// Keeps its own copies of the three owner values as they are now, so later changes on
			// the owner do not reach this shape until Set is called again.
			_x_x__x_xxxxxx_x_x_x_x_ = owner.__xx__xx_______xxxx__x__;
			_xxxx_xxx___xxxxxx_xx_ = owner._x___xxxx___xx____x___xx;
			_xxx____x__xx_xx__xxx_ = owner._x___x__x_xxx____x_x_x_;
		}

		public sealed override void _x____x__x_xxx__xxx___x()
		{
			___x__xxx_xx__x__x__x_x._xx_xx__x_xxxxx_____x_xx._xxx__xxxxx_xxxx_x_xx__(_xxx____x__xx_xx__xxx_, _xxxx_xxx___xxxxxx_xx_, _x_x__x_xxxxxx_x_x_x_x_, center, radius);
		}

		private static string Decode(string text, string seed)
		{
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
