/*
 * Builds and runs a confirmation dialog for switching a static flag on
 * ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_. The static entry method opens the dialog only
 * when the requested state equals the current flag. The constructor stores that request and builds
 * a layout whose message depends on it. If the dialog returns one particular localized string, the
 * flag becomes the inverse of the request, and that inverse is passed to another static method.
 * All visible text comes from localized keys unscrambled by DecodeString.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
    using WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x;
    using Xwt;

    public class __xx_xx__xx_x_x___x_xx_x : _x_xxx_xx_____x____x___x
    {
        private CheckBox settingCheckBox;
        private _xxxxxx_x_x__xx_x_x__xx_ contentWidget;
        /// <summary>
        /// Set once by the constructor, and used only to choose which of two message texts
        /// BuildContent shows.
        /// </summary>
        private readonly bool enabling;

        public __xx_xx__xx_x_x___x_xx_x(bool ___xxx__x_x__x__x_xxxx__)
        {
            this.enabling = ___xxx__x_x__x__x_xxxx__;
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxx____x_xx___x_xx_x(this, true);
            this.BuildContent();
        }

        private void BuildContent()
        {
            base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "¼Ò\u00154n5üJ/º"), 0, false);
            base.Width = 450.0;
            _xx_xx_xx__x__xx______xx(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("BrzasM\u0004h]L", ""), 0, false), new string[] { global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÿ±¿¦¶\u008EÉ\u00A0\u009A", "Ì}uýeÜº\u000C"), 0, false) });
            var layout = new VBox
            {
                Spacing = 20.0
            };
            base.Content = layout;
            var messageLabel = new _x_xx__xx_x__xxx_xx_x_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(enabling ? DecodeString("k_\\($5w'\u0015\u000F\u0005\u0014êéâÜíÏÛÑÉ\u0096¬££ð¶\u0099\u0090\u0099gzc", "\u0007\u00123â·") : DecodeString("\u0006 1;1\u0002B4\u0008àøçÿþ×ïÀÐ¶¢¼\u0081¹\u0090\u009Eß¾anb`nF", "l\u000E8\u008F"), 0, false));
            layout.PackStart(messageLabel);
            var buttonRow = new HBox();
            layout.PackStart(buttonRow);
            var infoButton = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u000F;8\u000C\u0008\t[;ñëáðöÅÞðÉ«¿µ¥\u008A\u0080\u009F\u0087ÔNlqephCA_", "³z§uqS\u009BTî\u0098øÃ"), 0, false));
            infoButton.Clicked += delegate (object sender, System.EventArgs e)
            {
                ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xxxx_x_x_x__xx_x_x_xx(DecodeString("@[BM7q}v\u0017\u0010\u0019[\u0008ëïóêþÏÃ\u009AØ\u00AD¤ÿ³±\u0086\u009FÜ\u008DkgtxiV\u0001TH 8'?>\u0017F\u0016\u000Béñëç±ÊÙÂÍÚ", "tõôÈìu¢"));
            };
            buttonRow.PackStart(infoButton);
            this.settingCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0087£°´°\u0081Ã³\u0089bzyq|UiFR4,\"\u0003;\u0016\u0018]>îÆàâÏÁÆÛ×¤\u0086©´µ\u008D", "kð\u000FX'8j\u0084"), 0, false));
            // Writes the checkbox state into a static field on every toggle, so it takes effect no
            // matter which button later closes the dialog.
            this.settingCheckBox.Toggled += delegate (object sender, System.EventArgs e)
            {
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_x_x___x__x_xx_xx_x_ = this.settingCheckBox.State == CheckBoxState.On;
            };
            layout.PackStart(this.settingCheckBox);
        }

        internal static void _xx_xxx___xxx_xx_x_xx_xx(bool enable)
        {
            // True exactly when enable equals the current flag; otherwise the method returns
            // without showing anything.
            if ((enable && ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xxxxx_xx_xx_x_x_xxx) || (!enable && !___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xxxxx_xx_xx_x_x_xxx))
            {
                var dialog = new __xx_xx__xx_x_x___x_xx_x(enable);
                // The returned string is compared against a localized label, and any other result
                // leaves the flag untouched.
                if (dialog._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÆþæíÏÉ\u0080ìÙ°", "\u0090Ïö-µ(QÉ¦ZU"), 0, false))
                {
                    // Stores and forwards !enable, not enable. For example, enable = true with the
                    // flag already true sets the flag to false.
                    ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xxxxx_xx_xx_x_x_xxx = !enable;
                    ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._x________xxx_xx__xx_x_x(!enable);
                }
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // Sums the first four key characters into one seed, so the key needs at least four
            // characters. Example: key codes summing to 300 give a seed of 300.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255. With
                // seed 300, index 0 uses 45 and index 1 uses 52. Because XOR undoes itself,
                // applying the same key twice restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
