using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using CoreFx.System.Drawing;

namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands
{
	public sealed class CircleShape : _xx__________xx_______x_
	{
		public static int __x___x_xx__xx_x_;

		private __xx____x_____xxx____xx center;

		private float radius;

		private _x_xx_x_xx_xxx___x___xx_ bounds;

		public override void ______xx_x___xx__x_____x()
		{
			_x_______x_xx________._x____x_x_xx__xx_xx_x.__xxxxxx_______x____x__(this);
		}

		public CircleShape()
		{
			CircleShape.__x___x_xx__xx_x_++;
		}

		public override _x_xx_x_xx_xxx___x___xx_ _x_xxx_xxx___xxxx___x_xx
		{
			get
			{
				return this.bounds;
			}
		}

		public void _xx_xxx___x_____xx__x___(__x__x_x__x_x____xxx_x context, __xx____x_____xxx____xx centerPoint, float circleRadius)
		{
			this._xxxxx___x__xxxxx_x____x();
			this._x__x_x__x___xx_xx__x(DecodeString("\u00A0¯¿¬º\u0094Ã¬", "\u008B¹Ç¶ñ"), centerPoint.___x_x__xx__xxxx__xxx_xx);
			this._x__x_x__x___xx_xx__x(DecodeString("[Z(91)L0", "ËÀÐÚ\u0097"), centerPoint._x_xx__xxx____xxx_xxx_);
			this._x__x_x__x___xx_xx__x(DecodeString("{qswP_", "Ý7\u0084oÆDC©=êÈpþ"), circleRadius);
			this.center = centerPoint;
			this.radius = circleRadius;
			this.bounds = new _x_xx_x_xx_xxx___x___xx_(centerPoint.___x_x__xx__xxxx__xxx_xx - circleRadius, centerPoint._x_xx__xxx____xxx_xxx_ - circleRadius, circleRadius * 2f, circleRadius * 2f);
			this._xx_x_x_______x____x_x_ = context;
			this._xxx___xx_x__xxxxxxx___x = context._x_____x_xx__x_xxxxxxx_x;
			this._____x__xxxxxxx_x_xxx_ = context._xxx_x__xx_x__x_xx_xx___;
			this.____xx__x_x_xx__x_x__x__ = context.___x___x_x_x__xx__xxxx_;
		}

		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % '\u00ff');
			}
			return new string(chars);
		}

		public sealed override void _x___xxx__x___x_xxx__x_x()
		{
			this._xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x._x_____x__x_xxxx_xx__xxx(this.____xx__x_x_xx__x_x__x__, this._____x__xxxxxxx_x_xxx_, this._xxx___xx_x__xxxxxxx___x, this.center, this.radius);
		}
	}
}
