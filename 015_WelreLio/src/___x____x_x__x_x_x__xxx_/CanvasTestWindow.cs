/*
 * Builds and shows a 200 by 100 window whose red canvas holds a button at (10, 40) and a green
 * label at (10, 20). Its constant strings pass through Decode, a keyed XOR, before use.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class CanvasTestWindow : Xwt.Window
    {
        public CanvasTestWindow()
        {
            Width = 200;
            Height = 100;
            var button = new _x_x__xx_xxx_xx__x___x_(Decode("", ""));
            var label = new _x_x__xxxx_x_xx_xx_x____(Decode("VkA@\u000EXYm", "\u009A0üJå5³ÈÜ"));
            var canvas = new Canvas();
            canvas.BackgroundColor = new Xwt.Drawing.Color(1, 0, 0);
            // The pointer callback returns false for every view, position and button, and the
            // rectangle callback always yields Rectangle.Zero.
            _xxxxx_____x_xxxx___x.Platform.__xx___xxxxx_xx______xx_(this, canvas, 42, 10, delegate (_xxxx_x__x__x_x__x_xxxx_ view, double x, double y, Xwt.PointerButton pointerButton)
            {
                return false;
            }, () => Rectangle.Zero);
            canvas.AddChild(button, 10, 40);
            canvas.AddChild(label, 10, 20);
            label.BackgroundColor = new Xwt.Drawing.Color(0, 1, 0);
            _xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(label, true);
            Show();
        }

        /// <summary>
        /// Sums the first four key characters into a char, wrapping modulo 65536, and XORs
        /// character i of text with (sum + 7i) % 255. For example, a sum of 10 gives masks 10, 17
        /// and 24 for the first three characters, and running it again with the same key restores
        /// the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
            }

            return new string(array);
        }
    }
}
