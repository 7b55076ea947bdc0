/*
 * Builds a fixed-size tool window, kept out of the taskbar, that turns a typed tick count into a
 * formatted DateTime, shows it in a disabled entry and copies it to the clipboard. Below that come
 * a sample canvas of nested TextItem rows, two buttons that call Platform methods, a label that
 * marks presses as handled, and a canvas that fills an inset rounded rectangle. Each constant
 * string passes through Decode before use.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class TicksTestWindow : Xwt.Window
    {
        public TicksTestWindow()
        {
            ShowInTaskbar = false;
            Resizable = false;
            Title = Decode("ø¢¾´\u008C¶\u008B\u0088Ô¸ldg}mRHF\u001Bmi\u00042-\u0011L7\u0013àäàñ", "Mü\u0099Øhé\u0086©");

            var vBox = new VBox();
            Content = vBox;

            var num = new _x_x_xxx_x_x_xx___x_x__() { PlaceholderText = Decode("", "4§#=vûÃj\u000BÂd") };
            // Sensitive = false disables this entry for the user, so only the Changed handler
            // writes its text.
            var dateTime = new _x_x_xxx_x_x_xx___x_x__() { PlaceholderText = Decode("", ""), Sensitive = false };

            // Runs on every edit, so each keystroke that leaves a valid number overwrites the
            // clipboard. Empty or non-numeric text fails TryParse and takes the else branch.
            num.Changed += (sender, e) =>
            {
                if (long.TryParse(num.Text, out var l))
                {
                    // DateTime(long) reads l as 100-nanosecond ticks since 0001-01-01, so 10000000
                    // shows one second past midnight of that day. A negative value or one above
                    // DateTime.MaxValue.Ticks makes the constructor throw.
                    dateTime.Text = string.Format(Decode("Ø\u009A\u008BÿÂ", ""), new DateTime(l));
                    Clipboard.SetText(dateTime.Text);
                }
                else
                {
                    dateTime.Text = Decode(")\u0017\u0014èîö¹ÔÈ\u008EÅÝ±¹´", "ZÈ\u0092¹´\u0083ÂdÛ");
                }
            };

            vBox.PackStart(num);
            vBox.PackStart(dateTime);
            var sample = CreateSample();

            sample.WidthRequest = 400;

            vBox.PackStart(sample);
            Button button = new _x_x__xx_xxx_xx__x___x_(Decode("\u009F¢½ÿ¥\u0098\u0087\u008Flg1KwGI[L", "¿#vq'H\u001Dô"));

            button.Clicked += (sender, e) =>
            {
                _xxxxx_____x_xxxx___x.Platform.__xxx_x__x__x_x___xxx(this);
            };
 
            Button button2 = new _x_x__xx_xxx_xx__x___x_(Decode("X~z@\u000C`N &+7/\0K!\u0011áãáâ", "ïÕ¥¤Î¼"));
            button2.Clicked += (sender, e) =>
            {
                _xxxxx_____x_xxxx___x.Platform.____x_x_xx__xxx__x_xx___(this, false);
            };
            vBox.PackStart(button2);
            // button2 is packed before button, so it appears above it in the box.
            vBox.PackStart(button);

            var label = new __x_x_xxx__xxx____x__xx_(_x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(Decode("\u008C·\u0083¯\u0086\u009Ajd?\\zUF@T2g\u0019:?\u0002\t\0TÂçýøøÖçÝÞ¯\u008F§²´Í\u009A\u009F\u009F", "SìVBõ`Ê³B7\u00809"), true).WithBoxSize(100), __x_x_xxx__xxx____x__xx_._xx__xxxxx_xxx_x_xx_xxx._x__xxxxxx___xx_x_xxxx);
            vBox.PackStart(label);
            label.ButtonPressed += (sender, e) =>
            {
                e.Handled = true;
                Console.WriteLine(Decode("", "\u0088ûã8vW,?\u0018IíMñ\u009C"));
            };
            label.ButtonReleased += (sender, e) =>
            {
                Console.WriteLine(Decode("", "\u000B\u00895_õßËà§É"));
            };

            var canvas = new RoundedRectCanvas();

            vBox.PackStart(canvas);
            _xxxxx_____x_xxxx___x.Platform.__x_xx_x_xx___xx_xx_x_x_(canvas, true);
            canvas.WidthRequest = 500;
            canvas.HeightRequest = 400;
            num.SetFocus();

            Show();
        }

        /// <summary>
        /// Uses the same keyed XOR as CanvasTestWindow. The first four key characters are summed
        /// into a char and character i is XORed with (sum + 7i) % 255, so a key shorter than four
        /// characters throws IndexOutOfRangeException.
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

        /// <summary>
        /// Returns a canvas 100 high with two top-level TextItems; the first gets two child items
        /// and the second gets one. Each parent has _xxxxx____x_x_xxx___x_ set to true before both
        /// are added to the canvas.
        /// </summary>
        private __xx_xx_x_x__xx___xxx_x CreateSample()
        {
            var canvas = new __xx_xx_x_x__xx___xxx_x
            {
                HeightRequest = 100
            };

            var label = new TextItem(canvas, Decode("\u0003=?", ""));

            label.__xx__xxx___x__xx__xx_(new TextItem(canvas, Decode("", "I\u0017}Ìo¯á")));
            label.__xx__xxx___x__xx__xx_(new TextItem(canvas, Decode("", "à\u0087\u0085ý×ÏSz>^±")));
            label._xxxxx____x_x_xxx___x_ = true;
            var second = new TextItem(canvas, Decode("_ev", "ÖÎ\u0085ß´4þ"));

            second.__xx__xxx___x__xx__xx_(new TextItem(canvas, Decode("ËÛÉâ½µ¶", "\u0008j\u0015&")));
            second._xxxxx____x_x_xxx___x_ = true;

            canvas.__x_xx__x_x_x__xx_xx_x(label);
            canvas.__x_xx__x_x_x__xx_xx_x(second);


            return canvas;
        }

        private class TextItem : _xxxx__xxx__xx_x__x
        {
            private string text;

            /// <summary>
            /// Every item passes 20 and 20 to the base constructor, whatever its text.
            /// </summary>
            public TextItem(__xx_xx_x_x__xx___xxx_x owner, string text) : base(owner, 20, 20)
            {
                this.text = text;
            }

            /// <summary>
            /// Draws the text in black at the left edge of bounds, centred vertically. With
            /// bounds.Height 20 and a measured height of 14, the text starts 3 units below
            /// bounds.Y. The selected flag is not used, and the layout is disposed after drawing.
            /// </summary>
            public override void __xx______xxx____xx__x_x(Context ctx, Rectangle bounds, bool selected)
            {
                using (var t = new TextLayout())
                {
                    t.Text = text;
                    ctx.SetColor(Colors.Black);
                    var ySize = t.GetSize().Height;
                    t.Height = ySize;
                    ctx.DrawTextLayout(t,
                        bounds.X,
                        bounds.Y + ((bounds.Height - ySize) / 2));
                }
            }
        }

        private class RoundedRectCanvas : Canvas
        {
            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                // Insets the bounds by 50 on the left and right and by 100 on the top and bottom.
                // At the requested 500 by 400 this fills a 400 by 200 rectangle at (50, 100) with
                // corner radius 5.
                var bounds = Bounds;
                bounds.X += 50;
                bounds.Y += 100;
                bounds.Width -= 100;
                bounds.Height -= 200;
                ctx.RoundRectangle(bounds, 5);
                ctx.SetColor(_x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_);
                ctx.Fill();
            }
        }
    }
}
