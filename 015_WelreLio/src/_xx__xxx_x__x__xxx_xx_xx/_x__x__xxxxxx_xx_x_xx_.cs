/*
 * A dialog 450 wide that shows a title, a header text with one extra line, a message chosen by
 * whether it was built for enabling, a button and a checkbox. Its text comes from GetText lookups
 * on keys that Decode recovers from stored strings. The static entry builds the dialog only when
 * the requested value equals a static flag and runs it over the main window. If the returned value
 * matches one looked-up text, it stores the inverse of the request in the flag and passes that
 * inverse to another method.
 */
using WelreLio.___x_x_xxx_x_x__xxx_x_xx._x_x_x_x__x_x_xxxxx____;
using WelreLio.____x___xxxxx_x_xx_xxxx.____x__x_x_____xx_x_xxx.____x___xxx___xx___x_x_xx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxxxx_x__x_xx_x_xxx_____x;

using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _x__x__xxxxxx_xx_x_xx_ : _x___x_xx_x_xxxxx_xx_xx
    {
        Xwt.CheckBox _optionCheckBox;
        WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_ _reserved;
        /// <summary>
        /// Fixed at construction and read by BuildContent to pick the message text.
        /// </summary>
        readonly bool  _isEnabling;
        public _x__x__xxxxxx_xx_x_xx_(bool isEnabling)
        {
            this._isEnabling = isEnabling;
            // Runs before BuildContent, so the content is built on an already prepared window.
            __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____x_xxx_x____xxx_x_x_(this, true);
            BuildContent();
        }
        void BuildContent()
        {
            Title = (WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false));
            Width = 450;
            ___x__x___x_x_xx__x__(
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u0089·í·Ü£Fò2xÙ"), 0, false),
                new string[]
                {
                     WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ËåãêÊÂ\u009Dô®", "ªÑ\u008A\u008229v¡"), 0, false)
                }
            );

            VBox cont;
            Content = cont = new VBox() { Spacing = 20 };

            // The two branches decode different strings, so the message depends only on
            // _isEnabling.
            cont.PackStart(new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_isEnabling ? Decode("¦tÉ\u0019\u000BÐplÀ¹", "·tÉ\u0019\u000BÐplÀ¹") :
                          Decode("\0\"35\u000F\0@2\u000EâúùñüÕéÆÒ´¬¢\u0083»\u0096\u0098Ý¼c`|bl@", ""), 0, false)));

            HBox hbox;
            cont.PackStart(hbox = new Xwt.HBox());

            var yesbutt = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode(
                  "\u0081¥²¶\u008E\u008FÁ±\u008Fd|{sB[kDT2. \r\u0005\u0014\u001A[0æëãöÒÉßÑ", ""), 0, false));
            // Clicking does not close the dialog; it passes one decoded string to a static method.
            yesbutt.Clicked += (sender, e) =>
            {
                __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._x_x_xx__xxx_x_xx____(
                    Decode("Õ°¿¢ªÚÈÁ\u0082\u008Bs%fqEE\\TU-d272I\t\u001B\u0018ñ¦çþðÁÃÄÉì¯½·\u00AD\u008C\u0082\u0091\u008A,l}\u007FkAY\u001FP34;0", "Õ\u008Elìw"));
            };
            hbox.PackStart(yesbutt);

            _optionCheckBox = new ____xx_x_x_xx___xx_x_x_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("\t=:\u000E\u0006\u0017Y9÷íãòÈËÜòÏ\u00AD½·«´\u0082\u009D\u0081Ò@d\\vTuKXU-.\u0010?>\u000F\u0003",
                    "\u0088ö\u009C1/*"), 0, false));
            // Keeps the static flag equal to the checkbox state on every toggle, so the setting
            // changes even before the dialog returns.
            _optionCheckBox.Toggled += (sender, e) => { __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_xx_x_xxx____xxxx___ = (_optionCheckBox.State == CheckBoxState.On); };
            cont.PackStart(_optionCheckBox);
        }

        internal static void _xx___x_xxx_xxxxx__x(bool enable)
        {
            // True only when the flag equals enable, so a request that does not match the flag
            // shows nothing.
            if ((enable && __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____) || (!enable && !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____))
            {
                var its = new _x__x__xxxxxx_xx_x_xx_(enable);
                if (its.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow) == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("y7=$80K5\u0016\t", "Îëö\u0089Ð\u008Aæ"), 0 , false))
                {
                      // Stores the inverse of the request, so the condition above is false for a
                      // repeat of the same request.
                      __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____ = !(enable);
                      __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.____xx_x_x_x_x___xxx_x_(!(enable));
                }
            }
        }

        private static string Decode(string text, string keyText)
        {
            // Sums the first four characters of keyText and truncates the sum to a 16-bit char.
            char key = (char)((keyText[0] + keyText[1] + keyText[2] + keyText[3]));
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                // Each position uses a different mask: with key 300, position 2 is XORed with (300
                // + 14) % 255 = 59.
                arr[i] = (char)(arr[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(arr);
        }
    }
}
