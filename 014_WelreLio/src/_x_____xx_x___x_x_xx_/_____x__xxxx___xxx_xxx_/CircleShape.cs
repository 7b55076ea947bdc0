using CoreFx.System.Drawing;
using Rc = CoreFx.System.Drawing;

namespace WelreLio._x_____xx_x___x_x_xx_._____x__xxxx___xxx_xxx_
{
	public sealed class CircleShape : ___x__xxx__x_x_xxx___
	{
		public override Rc.RectangleF _x__xx_xxx__x____xx__x
		{
			get
			{
				return this.bounds;
			}
		}

		public override void __x_x_xxxxxxx_xxx__xx_x_()
		{
			______xx__x____x_xxxx_x_._xx_x_____x_xx__x_xxxxx._xxx__xxxxxx_x____x_x___(this);
		}

		public CircleShape()
		{
			_________xxxx___xxxxx__++;
		}

		public override void _xx_xx__xxx_xx_xxxxxx__x()
		{
			this._xxxx_xxxx__x___x_____x_.______xxx__xxx_xx___x_.____x_xx_x_xxxxxx_x_xx(this._x_____x_xxxxxxxx__x_x_x, this.__xxx_x_x_x_x_____xx_x_x, this._______xx_xx_x_x_xx_x, this.center, this.radius);
		}

		public void __xx_x_x_x_____x___xx_x_(____xx__x___x___xxxxxxxx context, PointF centerPoint, float circleRadius)
		{
			this._x__x_xx___xxxxxxx___xx();
			this._x_x__x_x______x___(Decode("ÔÛ«¸¶¨Ï°", "7¢js\u009D\u001BÑ"), centerPoint.X);
			this._x_x__x_x______x___(Decode("\u0011\u001Cîóëç²ú", "9¹1NàÂÁp"), centerPoint.Y);
			this._x_x__x_x______x___(Decode("»±³·\u0090\u009F", "³²\u00A0ÂXþ©¸t"), circleRadius);
			this.center = centerPoint;
			this.radius = circleRadius;
			this.bounds = new RectangleF(centerPoint.X - circleRadius, centerPoint.Y - circleRadius, circleRadius * 2f, circleRadius * 2f);
			this._xxxx_xxxx__x___x_____x_ = context;
			this._______xx_xx_x_x_xx_x = context._x___xx____xx_xx_x___xx;
			this.__xxx_x_x_x_x_____xx_x_x = context.___x___xxx__x_x__xx_xx_;
			this._x_____x_xxxxxxxx__x_x_x = context._xx____xx_xxxxx____x_x__;
		}

		public static int _________xxxx___xxxxx__;

		private PointF center;

		private float radius;

		private RectangleF bounds;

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
