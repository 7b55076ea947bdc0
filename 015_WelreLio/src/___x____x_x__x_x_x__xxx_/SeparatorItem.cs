/*
 * A list item that draws a thin horizontal line. The constructor passes fixed values to the base
 * class and clears one string member. OnDraw first calls a base helper with the context, then
 * strokes a 0.5-wide line in a base-provided color.
 */
using WelreLio.___x____x_x__x_x_x__xxx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class SeparatorItem : __x_x_xx__x_____xxxxx_x
	{
		private const double LineHeight = 11.0;

		public SeparatorItem()
			: base(__xx_xxx__x_xx__x__xxx._x__x__x___xx__x_xx___x, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_)
		{
			_xx__x_x_x__xxx_x_x__x__ = "";
			_x_____xx_x_xxx___xx__x_ = __xx_xxx__x_xx__x__xxx._x______x_x_xx__xxx_xx_;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			_x_x__xx_____xxx_x___x(ctx);
			ctx.SetColor(_xx____x__x_x_x_xx_x_x__);
			ctx.SetLineWidth(0.5);
			// The line sits at the vertical middle of dirtyRect, so it follows the area being
			// redrawn rather than the full bounds.
			ctx.MoveTo(dirtyRect.Left, dirtyRect.Top + dirtyRect.Height / 2.0);
			ctx.LineTo(dirtyRect.Right, dirtyRect.Top + dirtyRect.Height / 2.0);
			ctx.Stroke();
		}

		/// <summary>
		/// This uses the same seed and XOR scheme as in HtmlContentView.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
