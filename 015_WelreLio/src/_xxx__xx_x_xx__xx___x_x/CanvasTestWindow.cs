using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class CanvasTestWindow : Window
	{
		public CanvasTestWindow()
		{
			Width = 200; Height = 100;

			Button button = new __x_xx___xx_x___x__x_xx_(Decode("\u0089½¶Á", "ÒÇ]Ó $\u008F"));
			Label label = new _x_xx__xx_x__xxx_xx_x_x(Decode("0\tãî°úû\u008B", "¡æ¦Eëªßu>¸ó$ýû"));

			Canvas wrapper = new Canvas();
			wrapper.BackgroundColor = new Xwt.Drawing.Color(1, 0, 0);

			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x____x___xxx_x____xx_(this, wrapper, 42, 10, (item, x, y, pointerButton) => { return false; }, () => { return Rectangle.Zero; });
			wrapper.AddChild(button, 10, 40);
			wrapper.AddChild(label, 10, 20);

			label.BackgroundColor = new Xwt.Drawing.Color(0, 1, 0);
			___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx_xx_xxx_x__x_x_x__x(label, true);

			Show();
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
