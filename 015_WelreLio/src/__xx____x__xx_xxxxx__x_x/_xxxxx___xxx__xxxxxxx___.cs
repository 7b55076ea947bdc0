/*
 * Builds a window with a label, an info button and a checkbox, and exposes a static method that
 * shows it when a shared flag already equals the requested value. If the window's returned value
 * matches a translated text, that method sets the flag to the opposite of the request and passes
 * the new value on. Every visible string is stored XOR-masked, unmasked by Decode, then translated
 * through GetText. Ticking the checkbox writes directly to a second shared flag.
 */
using Xwt;
using WelreLio;

namespace WelreLio.__xx____x__xx_xxxxx__x_x {
    public class _xxxxx___xxx__xxxxxxx___ : ___xxxx__xx___x_xx_x___ {
        private CheckBox optionCheckBox;
        private ____x__xxx__x__x__x_x__._x__x_xxx_x_x_x_x__x_x_ state;
        /// <summary>
        /// Set once in the constructor; it selects which of two label texts BuildUi shows.
        /// </summary>
        private readonly bool enabling;

        public _xxxxx___xxx__xxxxxxx___(bool enable) {
            enabling = enable;
            __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xx___x__x____xx_x_____x(this, true);
            BuildUi();
        }

        private void BuildUi() {
            Title = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("x*+=78H*\u0006\u001AòáùôíáÞÚÌ¤º\u009B³®\u0090Å¦\u0090udj", "\u008BUðj3/;çs"));
            Width = 450;
            _xxxx_xx_x____xx___x_xx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("]SY@T,g\t2-", "p(±Ô°&w\u0015y")), new[]{
                WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("mCI0$<w.\u0008", "1änªwè"))
            });
            var layout = new VBox {Spacing = 20};
            Content = layout;
            var label = new __xx____x__x_x_xx___x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(enabling ? Decode("\u0094¾¿\u0089\u0083\u0094ÔE{qgvLO@~3!93/0\u000E\u0001\r®ÔûöÿÆÙÂ", "\"ÏG\u0097Hr)]Ç") : Decode("ù\u00ADª¾¶\u0087É©\u0087\u009Dtc{zSc\\\\J&8\u0005=,\u0012C2\u001Aëåååû", "\u0002³}\u008A}AÙ¦")));
            layout.PackStart(label);
            var buttonRow = new HBox();
            layout.PackStart(buttonRow);
            var infoButton = new ___xx__x_xxx_xx_x_x_xx_x(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("ÀâóõÏÀ\u0080òÎ¢º¹±¼\u0095©\u0086\u0092uocLzUY\u001Aw'(\"9\u0013\n\u001E\u0016", "\u0085Úé:ùGo")));
            // A click only passes a decoded string to a shared handler and changes no state of
            // this window.
            infoButton.Clicked += (sender, e) => {
                __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.______x___xx_x______xx__(Decode("2\u0015\u001C\u001F\u0005G«¤åî×\u0089ÚÝÙ¡¸°±±È\u008E\u009B\u0096,n~{l\tZ]U&&'$s\u0002\u001E\u0012\néáìå°ÀÙÛÏ¥µã¼¯\u0090\u009F\u0094", ""));
            };
            buttonRow.PackStart(infoButton);
            optionCheckBox = new __xx_x_x__x__x_x___xxx_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("¯\u009B\u0098mgh8ZVJBQ)$=\u0011.\n\u001C\u0014\n+ãþàµæÆþØÊ\u0097©¾³\u008F\u008C®\u0091\u009Clb", "\u0082kÅ8\u0084")));
            optionCheckBox.Toggled += (sender, e) => {
                // Written on every toggle, so the flag is true only while the box is on, with no
                // separate confirm step.
                __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___x______xxx_x_x_x_ = optionCheckBox.State == CheckBoxState.On;
            };
            layout.PackStart(optionCheckBox);
        }

        private static string Decode(string text, string key) {
            // The key must have at least four characters, and only those four are summed, so later
            // key characters have no effect. The cast to char keeps the sum within 16 bits.
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                // The modulo binds before the XOR, so character i is XORed with (seed + 7i) mod
                // 255. For seed 100 and i = 2 the mask is 114. Running the same key over the
                // output restores the input.
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        internal static void _____xxxxxx_x_____x__xx(bool enable) {
            // This is true exactly when the shared flag already equals enable; otherwise the
            // method does nothing.
            if (enable && __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx || !enable && !__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx) {
                var dialog = new _xxxxx___xxx__xxxxxxx___(enable);
                if (dialog._x__x_xxxx__x_x__xx_xxx(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_) ==
                    WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode("", "ò\u00A0èÙO\u009B\u0086"))) {
                    // Reached only when the returned value equals the translated text.
                    __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx = !enable;
                    __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.________xxx____x_x__x__(!enable);
                }
            }
        }
    }
}
